/*
 * Reads and writes part master rows in t_Parts: one method tests whether a part number is already
 * present, and the other inserts a full row. Each goes through a new DB helper with named
 * parameters.
 */
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 物料(表 t_Parts)
    /// </summary>
    public partial class B_MaterialAndBucket
    {
        /// <summary>
        /// 物料编号是否已存在
        /// </summary>
        public bool isPartNoExisting(PartsModel pm)
        {
            DB db = new DB();
            // Returns true as soon as at least one row has this PartNo; the selected column itself
            // is never read.
            return db.ExecuteDataTable("select [PartNo] from [t_Parts] where [PartNo]=@PartNo", db.CreateParameter("@PartNo", pm.PartNo)).Rows.Count > 0;
        }

        /// <summary>
        /// Inserts without checking for an existing PartNo, so isPartNoExisting is the separate
        /// check to run first.
        /// </summary>
        public void AddParts(PartsModel pm)
        {
            DB db = new DB();
            db.ExecuteNonQuery("insert into [t_Parts]([PartNo],[PartName],[PartClass],[Units],[BarcodeFormat],[UnitBagWeight],[UnitBarcodeWeight],[UsefulLife],[Notes]) values(@PartNo,@PartName,@PartClass,@Units,@BarcodeFormat,@UnitBagWeight,@UnitBarcodeWeight,@UsefulLife,@Notes)",
                db.CreateParameter("@PartNo", pm.PartNo), db.CreateParameter("@PartName", pm.PartName), db.CreateParameter("@PartClass", pm.PartClass),
                db.CreateParameter("@Units", pm.Units), db.CreateParameter("@BarcodeFormat", pm.BarcodeFormat), db.CreateParameter("@UnitBagWeight", pm.UnitBagWeight),
                db.CreateParameter("@UnitBarcodeWeight", pm.UnitBarcodeWeight), db.CreateParameter("@UsefulLife", pm.UsefulLife), db.CreateParameter("@Notes", pm.Notes));
        }
    }
}
