/*
 * Static bridge between the application and a single Modbus TCP interface object.
 * StartModbusTcpServer creates that object and forwards its refresh-work-order callback to the
 * static CustomFunCodeRefreshWOEvent. It must run before any bucket quantity is sent, because
 * SetBucketQty writes through the stored object. GetBucketQty reads bucket quantities from the
 * business layer, maps bucket labels to numbers 1 to 24 and passes them to SetBucketQty.
 * GetWorderOrderInfo looks up a work order's formula code and planned batch count.
 */
using Common;
using ModbusInterface;
using System;
using System.Collections.Generic;
using System.Data;

namespace AutoScale.Business
{
   public class ModbusServer
   {
       /// <summary>
       /// Shared by all static members. It is null until StartModbusTcpServer runs, and each later
       /// call replaces it.
       /// </summary>
       static ModbusTcpInf mti;

      public delegate void CustomFunCodeRefreshWOArgs();//modbus定义事件委托

      public static event CustomFunCodeRefreshWOArgs CustomFunCodeRefreshWOEvent;

      /// <summary>
      ///  启动modbus-TCP监听
      /// </summary>
      public static void StartModbusTcpServer(int CommType)
      {
          try
          {
              mti = new ModbusTcpInf(CommType, "AWS01");
              // This subscription routes every refresh callback from the interface through
              // CustomFunCodeRefreshWO to this class's own static event.
              mti.CustomFunCodeRefreshWOEvent += new ModbusTcpInf.CustomFunCodeRefreshWOArgs(CustomFunCodeRefreshWO);//注册modbus事件
          }
          catch(Exception ex)
          {
              throw ex;
          }
      }

       public static void GetBucketQty()
       {
           try
           {
               DataSet ds = new AutoScale.BLL.Forms.B_MaterialAndBucket().GetBucketsQty();
               // Keys are bucket numbers 1 to 24, and values are quantities truncated to int.
               Dictionary<int, int> dic = new Dictionary<int, int>();

               // If there is no data set or no table, the dictionary stays empty and SetBucketQty
               // loops over nothing. In that case mti is never dereferenced, even before the
               // server has started.
               if (ds != null)
               {
                   if (ds.Tables.Count > 0)
                   {
                       foreach (DataRow dr in ds.Tables[0].Rows)
                       {
                           // Labels must match exactly: "NO.07" maps to 7, while any other label
                           // such as "NO.7" is skipped. Qty is parsed as a double with the current
                           // culture, and the cast truncates toward zero, so "12.9" becomes 12. A
                           // label seen twice makes Dictionary.Add throw before anything is sent.
                           switch (dr["BucketNo"].ToString())
                           {
                               case "NO.01": dic.Add(1, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.02": dic.Add(2, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.03": dic.Add(3, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.04": dic.Add(4, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.05": dic.Add(5, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.06": dic.Add(6, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.07": dic.Add(7, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.08": dic.Add(8, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.09": dic.Add(9, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.10": dic.Add(10, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.11": dic.Add(11, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.12": dic.Add(12, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.13": dic.Add(13, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.14": dic.Add(14, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.15": dic.Add(15, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.16": dic.Add(16, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.17": dic.Add(17, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.18": dic.Add(18, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.19": dic.Add(19, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.20": dic.Add(20, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.21": dic.Add(21, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.22": dic.Add(22, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.23": dic.Add(23, (int)Double.Parse(dr["Qty"].ToString())); break;
                               case "NO.24": dic.Add(24, (int)Double.Parse(dr["Qty"].ToString())); break;
                           }
                       }
                   }
               }
               // Called once after the loop, so quantities are sent only when every row has
               // parsed.
               SetBucketQty(dic);

           }
           catch
           {
               throw;
           }

       }


       /// <summary>
       /// 设置料斗量
       /// </summary>
       /// <param name="dic"></param>
       public static void SetBucketQty(Dictionary<int,int> dic)
       {
           try
           {
               // Writes go one bucket at a time in dictionary enumeration order. If one write
               // throws, buckets already written stay set and the remaining ones are not sent.
               foreach (KeyValuePair<int, int> kvp in dic)
               {
                   mti.SetBucketQty(kvp.Key, kvp.Value ) ;
               }
           }
           catch
           {
               throw;
           }
       }
       
       /// <summary>
       /// 获取生产工单配方参数
       /// </summary>
       /// <param name="WorkOrder"></param>
       /// <param name="_FormulaCode"></param>
       /// <param name="_PlanBatch"></param>
        static void GetWorderOrderInfo(string WorkOrder, ref string _FormulaCode, ref int _PlanBatch)
        {
            try
            {
                // A null or empty order number returns an empty formula code and 0 batches without
                // any query.
                if (string.IsNullOrEmpty(WorkOrder))
                {
                    _FormulaCode = string.Empty;
                    _PlanBatch = 0;
                    return;
                }

                DataTable dt = new AutoScale.BLL.Forms.B_WorkOrder().GetWorkOrderInfoForModbus(WorkOrder);
                // Only the first matching row is used, and no rows gives the same empty and 0
                // result as a blank order. If int.Parse throws on text such as "10.5",
                // _FormulaCode has already been overwritten but _PlanBatch keeps the caller's
                // value.
                if (dt.Rows.Count > 0)
                {
                    _FormulaCode = dt.Rows[0]["FormulaCode"].ToString();
                    _PlanBatch= int.Parse(dt.Rows[0]["TargetBatchNum"].ToString());
                    return;
                }

                _FormulaCode = string.Empty ;
                _PlanBatch = 0;
            }
            catch
            {
                throw;
            }
        }

       /// <summary>
       /// 执行自定义功能码0x65对应的动作
       /// </summary>	
       private static void CustomFunCodeRefreshWO()
       {
           // With no subscribers this does nothing. Handlers run synchronously on whichever thread
           // the Modbus interface raises its callback from.
           if (CustomFunCodeRefreshWOEvent != null) { CustomFunCodeRefreshWOEvent( ); }//调用事件
       }
   }
}
