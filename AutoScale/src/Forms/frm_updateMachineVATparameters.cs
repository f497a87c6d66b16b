/*
 * Shows one channel's parameter record for editing and saves it. The constructor stores the
 * caller's model, the Load handler copies its values into the text boxes, and the save button
 * reads them back in a fixed order into a new model. That model is stamped with the channel number
 * and the ids from Common.Mtd, then passed to the business layer. Only after that does the form
 * raise SaveParams and close.
 */
using AutoScale.BLL.Forms;
using AutoScale.Model;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    public partial class frm_updateMachineVATparameters : Form
    {
        /// <summary>
        /// Holds the record shown on load. The constructor replaces this default instance with the
        /// caller's, and saving never writes back to it.
        /// </summary>
        MachineVATParametersModel ma = new MachineVATParametersModel();
        /// <summary>
        /// Business-layer object whose UpdateMachineVATParameters call persists the edited record.
        /// </summary>
        private B_MachineVATParameters bm = new B_MachineVATParameters();
        /// <summary>
        /// The model is stored before the form is shown, so Load always sees the caller's instance.
        /// A null model makes Load throw, and its catch shows the message.
        /// </summary>
        public frm_updateMachineVATparameters(MachineVATParametersModel ma)
        {
            this.ma = ma;
            InitializeComponent();
        }



        /// <summary>
        /// Handler signature for SaveParams; subscribers receive a list holding exactly the one
        /// saved model.
        /// </summary>
        public delegate void SaveParamsEventArgs(List<MachineVATParametersModel> listParams);
        public event SaveParamsEventArgs SaveParams;




        /// <summary>
        /// Fills every box from the stored model. An exception stops at the failing field, leaving
        /// later boxes empty, and is reported in a message box.
        /// </summary>
        private void frm_updateMachineVATparameters_Load(object sender, EventArgs e)
        {
            try
            {
                TXTChannelNo.Text = ma.ChannelNo;
                TXTBigMotorRPM.Text = Convert.ToString(ma.BigMotorRPM);
                TXTBigMotorHighFreouency.Text = Convert.ToString(ma.BigMotorHighFreouency);
                TXTBigMotorLowFreouency.Text = Convert.ToString(ma.BigMotorLowFreouency);
                TXTBigMotorReductionRatio.Text = Convert.ToString(ma.BigMotorReductionRatio);
                  TXTFirstSpeed.Text=Convert.ToString(ma.FirstSpeed);
                  TXTSecondSpeed.Text=Convert.ToString(ma.SecondSpeed);
                  TXTThirdSpeed.Text=Convert.ToString(ma.ThirdSpeed);
                  TXTInchingSpeed.Text = Convert.ToString(ma.InchingSpeed);
                  TXTFirstInertia.Text =Convert.ToString(ma.FirstInertia);
                  TXTSecondInertia.Text = Convert.ToString(ma.SecondInertia);
                  TXTThirdInertia.Text =Convert.ToString(ma.ThirdInertia);
                  TXTInchingInertia.Text = Convert.ToString(ma.InchingInertia);
                  TXTBigMotorAngle.Text = Convert.ToString(ma.BigMotorAngle);


             
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message);
            }          
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                MachineVATParametersModel machineVAT = new MachineVATParametersModel();

                // Each field is checked, then converted, in order. The first failed check shows
                // the message and returns, so nothing is saved and earlier parsed values are
                // discarded.
                if (!new Common.Mtd().isPosNum(TXTBigMotorRPM.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;
               
                }
                // If text passes isPosNum but does not fit Int32, Convert.ToInt32 throws and the
                // outer catch reports it.
                machineVAT.BigMotorRPM = Convert.ToInt32(TXTBigMotorRPM.Text);
              
                if (!new Common.Mtd().isPosNum(TXTBigMotorHighFreouency.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;
               
                }
                machineVAT.BigMotorHighFreouency =Convert.ToInt32( TXTBigMotorHighFreouency.Text);  

                if (!new Common.Mtd().isPosNum(TXTBigMotorLowFreouency.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;
                
                }
                machineVAT.BigMotorLowFreouency = Convert.ToInt32( TXTBigMotorLowFreouency.Text);
            
                if (!new Common.Mtd().isPosNum(TXTBigMotorReductionRatio.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;
                  
                }
                machineVAT.BigMotorReductionRatio =Convert.ToInt32(TXTBigMotorReductionRatio.Text);

                // The speed, inertia and angle fields use isFloat and Convert.ToDecimal, which
                // parses with the current culture.
                if (!new Common.Mtd().isFloat(TXTFirstSpeed.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.FirstSpeed = Convert.ToDecimal(TXTFirstSpeed.Text); 


                if (!new Common.Mtd().isFloat(TXTSecondSpeed.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.SecondSpeed = Convert.ToDecimal(TXTSecondSpeed.Text);


                if (!new Common.Mtd().isFloat(TXTThirdSpeed.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.ThirdSpeed = Convert.ToDecimal(TXTThirdSpeed.Text);


                if (!new Common.Mtd().isFloat(TXTInchingSpeed.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.InchingSpeed = Convert.ToDecimal(TXTInchingSpeed.Text);



                if (!new Common.Mtd().isFloat(TXTFirstInertia.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.FirstInertia = Convert.ToDecimal(TXTFirstInertia.Text);




                if (!new Common.Mtd().isFloat(TXTSecondInertia.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.SecondInertia = Convert.ToDecimal(TXTSecondInertia.Text);


                if (!new Common.Mtd().isFloat(TXTThirdInertia.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.ThirdInertia = Convert.ToDecimal(TXTThirdInertia.Text);


                if (!new Common.Mtd().isFloat(TXTInchingInertia.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.InchingInertia = Convert.ToDecimal(TXTInchingInertia.Text);



                if (!new Common.Mtd().isFloat(TXTBigMotorAngle.Text))
                {
                    MessageBox.Show("输入不正确");
                    return;

                }
                machineVAT.BigMotorAngle = Convert.ToDecimal(TXTBigMotorAngle.Text);
                List<MachineVATParametersModel> listMachineVAT = new List<MachineVATParametersModel>();


                // The channel box is read-only, so this is the value loaded from the caller's
                // model. MachineID and MachineCode both take Common.Mtd.MachineID.
                machineVAT.ChannelNo = TXTChannelNo.Text;
                machineVAT.Corp = Common.Mtd.BU_Code;
                machineVAT.MachineID = Convert.ToInt32(Common.Mtd.MachineID);
                machineVAT.MachineCode = Convert.ToInt32(Common.Mtd.MachineID);
                listMachineVAT.Add(machineVAT);

                // The update runs before the event. If it throws, subscribers are not notified and
                // the form stays open.
                bm.UpdateMachineVATParameters(machineVAT);
                // The null check skips raising the event when no handler is attached.
                if (SaveParams != null)
                {
                    SaveParams(listMachineVAT);
                
                }
                // Closing happens only after a successful update, so a failed save leaves the
                // entries in place for correction.
                this.Close();
            }
            catch (Exception ex)
            {

                // Conversion or update failures land here and leave the form open.
                MessageBox.Show(ex.Message);
            }

        }


    }
}
