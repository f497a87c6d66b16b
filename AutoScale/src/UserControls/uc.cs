namespace AutoScale.UserControls
{
    /// <summary>
    /// UserControl所提供的ENUM
    /// </summary>
    public class uc
    {

        /// <summary>
        /// 自定義的CornerStyles
        /// 
        /// </summary>
        public enum UserControlStyles
        {
            /// <summary>
            /// 一般
            /// </summary>
            NoCorner   ,
            /// <summary>
            /// 右下
            /// </summary>
            RightDownCorner,
            /// <summary>
            /// 右上
            /// </summary>
            RightUpCorner,
            /// <summary>
            /// 左下
            /// </summary>
            LeftDownCorner,
            /// <summary>
            /// 左上
            /// </summary>
            LeftUpCorner,
            /// <summary>
            /// 左側
            /// </summary>
            LeftSide,
            /// <summary>
            /// 右側
            /// </summary>
            RightSide,
            UpSide,
            DownSide,
            /// <summary>
            /// 只有中間，四角都沒有
            /// </summary>
            NoCornerCenter,
            /// <summary>
            /// 結束批號
            /// </summary>
            BothSide,
            /// <summary>
            /// 裝滿的Bucket在右上跟右下有弧形切為一半
            /// </summary>
            RightBothCorner,
            // styles the dynamically built tiles of FT0CT0MT0, AotoManualScale and ManualScalePC01 name
            Comm, Left, Right, Num7, Num8, RightCorner, Vertical, VerticalInvert, LeftBothSideWithoutK, RightBothSideWithoutK


           
        }


        public enum BucketsColor 
        {
            Default,
            Red,
            Blue
        } 



        /// <summary>
        /// 字體顏色
        /// </summary>
        public enum CellFontColor
        {
            White,
            Green,
            Red,
            Black
        }



        public enum WoScheduleColor 
        {
            Finished,
            Running,
            Waiting
        }

    }
    
    




}//namespace
