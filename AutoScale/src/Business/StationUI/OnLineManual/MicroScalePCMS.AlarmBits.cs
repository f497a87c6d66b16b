/*
 * Copies a batch of PLC bit readings into shared alarm flags. FpAlarm_ReadSeriesDataComplete walks
 * a dictionary that maps a point address, such as "M0801", to its read value. Each listed address
 * sets one boolean on SystemClass.RealTimeValueMS.MachineAlarm, except M0945, which writes through
 * SystemClass.RealTimeValue instead. A value of exactly "1" means true and any other text means
 * false. Unlisted addresses are ignored, flags whose addresses are absent keep their old values,
 * and any exception is logged rather than passed on.
 */
using System;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Business.Common;

//自动配包秤PC端-分时操作界面（微量级别） ThreadSentBatch
namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScalePCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        //FP1086
        private void FpAlarm_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // One try block covers the whole loop. An exception on any key ends the loop at that
            // point: a null value makes ToString throw NullReferenceException, and a null
            // dictionary fails at the foreach. Flags already written in this call keep their new
            // values, and the rest of the batch is not applied.
            try
            {
                // Every case writes a different property, so the result does not depend on the
                // dictionary's enumeration order. A Dictionary holds each key once, so no flag is
                // written twice from one batch. Addresses missing from the batch are not reset to
                // false.
                foreach (string key in pointValue.Keys)
                {
                    // Matching is an exact, case-sensitive string comparison with no default
                    // branch. Keys such as "m0801", " M0801" or any unlisted address, including
                    // M0895 to M0944, change nothing.
                    switch (key)
                    {
                        // Addresses M0801 to M0820 map in order to MeteringTimeout_NO_1 to
                        // MeteringTimeout_NO_20, and the flag number is the address minus 800. For
                        // example, "M0807" sets MeteringTimeout_NO_7.
                        case "M0801"://1#计量超时报警
                            // pointValue[key] is already a string, so ToString returns the same
                            // text. The == comparison is ordinal, so only "1" gives true, while
                            // "0", "", "true" or "1 " with a trailing space all give false.
                            // Example: {"M0801": "1"} sets MeteringTimeout_NO_1 to true, and a
                            // later batch with {"M0801": "0"} clears it.
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0802"://2#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0803"://3#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0804"://4#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0805"://5#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0806"://6#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0807"://7#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0808"://8#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0809"://9#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // Two-digit station numbers follow the same rule: "M0810" minus 800 gives
                        // flag 10, not flag 1.
                        case "M0810"://10#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0811"://11#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_11 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0812"://12#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_12 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0813"://13#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_13 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0814"://14#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_14 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0815"://15#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_15 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0816"://16#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_16 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0817"://17#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_17 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0818"://18#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_18 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0819"://19#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_19 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0820 is the last timeout address, and the next group begins immediately
                        // at M0821, so there is no spare address between the two ranges.
                        case "M0820"://20#计量超时报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringTimeout_NO_20 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0821 to M0840 map to MeteringOverproof_NO_1 to MeteringOverproof_NO_20,
                        // with the flag number equal to the address minus 820. For example,
                        // "M0833" sets MeteringOverproof_NO_13.
                        case "M0821"://1#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0822"://2#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0823"://3#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0824"://4#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0825"://5#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0826"://6#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0827"://7#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0828"://8#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0829"://9#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0830"://10#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0831"://11#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_11 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0832"://12#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_12 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0833"://13#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_13 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0834"://14#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_14 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0835"://15#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_15 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0836"://16#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_16 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0837"://17#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_17 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0838"://18#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_18 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0839"://19#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_19 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // This is the last of the twenty overproof flags: 840 − 820 = 20.
                        case "M0840"://20#计量超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MeteringOverproof_NO_20 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0841 to M0850 cover only ten stations, WeightCheckingOverproof_NO_1 to
                        // WeightCheckingOverproof_NO_10, with the flag number equal to the address
                        // minus 840. For example, "M0846" sets WeightCheckingOverproof_NO_6.
                        case "M0841"://1#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0842"://2#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0843"://3#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0844"://4#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0845"://5#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0846"://6#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0847"://7#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0848"://8#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0849"://9#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0850"://10#称重检查超差
                            SystemClass.RealTimeValueMS.MachineAlarm.WeightCheckingOverproof_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0851 to M0860 set the numbered MotorOverload_NO_1 to
                        // MotorOverload_NO_10, using the address minus 850. These are separate
                        // properties from the single MotorOverload flag written by M0865, and this
                        // method derives neither from the other.
                        case "M0851"://1#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0852"://2#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0853"://3#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0854"://4#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0855"://5#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0856"://6#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0857"://7#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0858"://8#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0859"://9#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // This closes the numbered motor series: 860 − 850 = 10.
                        case "M0860"://10#电机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // From M0861 to M0884, each address drives one stand-alone flag rather
                        // than a numbered series, so the mapping has to be read case by case.
                        case "M0861"://急停报警
                            SystemClass.RealTimeValueMS.MachineAlarm.EmergencyStop = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0862"://异常提升装置
                            SystemClass.RealTimeValueMS.MachineAlarm.AbnormalLifting = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // TotalWeightOverproof is a single flag, separate from the per-station
                        // MeteringOverproof and WeightCheckingOverproof series above.
                        case "M0863"://总重超差报警
                            SystemClass.RealTimeValueMS.MachineAlarm.TotalWeightOverproof = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // PLC_Communication_PLC only ever receives the value read under this key.
                        // Nothing in this handler changes it when a batch lacks M0864, so its last
                        // value stays until a batch containing that key arrives.
                        case "M0864"://  PLC通讯报警[最高报警] PLC模块与本机无连接,断电,通讯线被拔出,断电,PC机死机,客户端未运行等严重停机故障 (PLC)
                            SystemClass.RealTimeValueMS.MachineAlarm.PLC_Communication_PLC = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0865 sets the aggregate MotorOverload flag, which is independent of the
                        // ten numbered MotorOverload_NO flags set by M0851 to M0860.
                        case "M0865"://  电机过载            一般地重量检查,计量超差报警会停止放料。此类报警会停机（急停灯亮）。主控循环逻辑  
                            SystemClass.RealTimeValueMS.MachineAlarm.MotorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // BarrelInsufficient follows the same "1"-only rule as every other case.
                        // This method does no counting of attempts; it only copies the bit it
                        // receives.
                        case "M0866"://  取桶警报            机械手限位没检测到，或机械手真空伤压力不足，连续3次没取到空桶。主控循环逻辑     
                            SystemClass.RealTimeValueMS.MachineAlarm.BarrelInsufficient = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0867"://  放桶警报          放桶定位没检测到  有桶（放桶合法性检测报警一直未解除，机械手会不停的动作，连续3次会停机）。主控循环逻辑       
                            SystemClass.RealTimeValueMS.MachineAlarm.BarrelDischarge = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0868"://  出料口无料       [出料口无料报警一直未解除，1.出料流场变化；2.放料阀流场设置偏小；3.对应的计量机前置阀流场过小]1.影响出料过程。主控循环逻辑   
                            SystemClass.RealTimeValueMS.MachineAlarm.DeliveryLocation = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // ManualIllegal is copied with the same rule as every other flag, and this
                        // handler gives it no separate treatment.
                        case "M0869"://  手动步骤非法      手动暂停，步骤无法执行。不影响主控  
                            SystemClass.RealTimeValueMS.MachineAlarm.ManualIllegal = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // FailureBarrel takes its state directly from M0870. No count of
                        // consecutive alarms is kept in this method.
                        case "M0870"://3个连续报警会停机
                            SystemClass.RealTimeValueMS.MachineAlarm.FailureBarrel = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0871 to M0880 map to the generically named Abnormal_NO_1 to
                        // Abnormal_NO_10, with the flag number equal to the address minus 870. The
                        // trailing comment on each case is the only place in this file that ties a
                        // number to its alarm.
                        case "M0871"://抓手异常报警（1.取桶残留空桶 E3R 与天地线存在差异，建议修改设定值；2.真空度不足）
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0872"://空桶允许报警
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0873"://24V传感器-2 报警
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0874"://机械手残留料桶报警
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0875"://摄像头请求超时
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0876"://热合机报警
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0877"://喷码报警（喷码机OFF-LINE报警）
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0878"://粉尘超限报警
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0879"://封口故障
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // This closes the generic series: 880 − 870 = 10.
                        case "M0880"://标贴机故障
                            SystemClass.RealTimeValueMS.MachineAlarm.Abnormal_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // ConveyorOverload, RollerConveyorOverload and
                        // AbnormalRollerConveyorOverload are three separate properties fed by
                        // three consecutive addresses, M0881 to M0883.
                        case "M0881"://输送机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.ConveyorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0882"://辊道输送机过载报警
                            SystemClass.RealTimeValueMS.MachineAlarm.RollerConveyorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0883"://异常辊道输送机过载
                            SystemClass.RealTimeValueMS.MachineAlarm.AbnormalRollerConveyorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // Only the bit is copied into TroubleshootingPushRodCylinder. The cylinder
                        // behaviour and timing described beside this case are not checked here.
                        case "M0884"://推杆气缸异常（推杆气缸, 推出检测一直为1。任然会执行气缸往返！,推出检测一直为0 ，推杆气缸不会允许伸出，1分钟内会停机）
                            SystemClass.RealTimeValueMS.MachineAlarm.TroubleshootingPushRodCylinder = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // M0885 to M0894 map to StableTimeOut_1 to StableTimeOut_10, with the flag
                        // number equal to the address minus 884. This offset differs from the
                        // round ones above: "M0885" gives 1 and "M0890" gives 6.
                        case "M0885"://1#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0886"://2#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0887"://3#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0888"://4#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0889"://5#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0890"://6#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0891"://7#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0892"://8#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0893"://9#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // This is the last of the series: 894 − 884 = 10. Addresses after this, up
                        // to M0944, have no case.
                        case "M0894"://10#重量检查完成超时
                            SystemClass.RealTimeValueMS.MachineAlarm.StableTimeOut_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // Unlike every other case, this one writes through
                        // SystemClass.RealTimeValue rather than SystemClass.RealTimeValueMS. Code
                        // reading RealTimeValueMS.MachineAlarm sees StackingTimeout from this
                        // handler only if both members refer to the same object.
                        case "M0945"://抓手堆码超时报警
                            SystemClass.RealTimeValue.MachineAlarm.StackingTimeout = pointValue[key].ToString() == "1" ? true : false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The global:: prefix forces the top-level Common namespace. Without it, Common
                // inside this namespace would bind to AutoScale.Business.Common. The exception is
                // logged and swallowed, so the caller gets no sign that the batch was only partly
                // applied.
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
