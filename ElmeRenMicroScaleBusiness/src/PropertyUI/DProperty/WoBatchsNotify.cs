/*
 * Holds one WoBatchNotify for each of 36 scale positions plus a LevelNotify, all created in the
 * constructor and never replaced afterwards. Unlike TanksNotify, there is no backing array. Each
 * position is its own auto-property, so callers reach position n only through the property
 * WoBatchNotify_NO_nn, by name or by binding. Nothing here raises events or links the positions to
 * each other.
 */
namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 全部秤位(36个)的批次实时映射;属性名WoBatchNotify_NO_xx供反射与绑定查找
    /// </summary>
    public class WoBatchsNotify
    {
        /// <summary>
        /// Private setter: assigned only in the constructor, so bindings to it keep the same object
        /// for the life of this instance.
        /// </summary>
        public LevelNotify WoBatchsLevelNotify { get; private set; }

        /// <summary>
        /// Creates every position up front, so no WoBatchNotify_NO_xx property is null once
        /// construction finishes.
        /// </summary>
        public WoBatchsNotify()
        {
            // Made before the positions and has no tie to them here.
            WoBatchsLevelNotify = new LevelNotify();
            // Each assignment pairs with one property below; a new position needs both a property
            // and a line here, or its property stays null.
            WoBatchNotify_NO_01 = new WoBatchNotify();
            WoBatchNotify_NO_02 = new WoBatchNotify();
            WoBatchNotify_NO_03 = new WoBatchNotify();
            WoBatchNotify_NO_04 = new WoBatchNotify();
            WoBatchNotify_NO_05 = new WoBatchNotify();
            WoBatchNotify_NO_06 = new WoBatchNotify();
            WoBatchNotify_NO_07 = new WoBatchNotify();
            WoBatchNotify_NO_08 = new WoBatchNotify();
            WoBatchNotify_NO_09 = new WoBatchNotify();
            WoBatchNotify_NO_10 = new WoBatchNotify();
            WoBatchNotify_NO_11 = new WoBatchNotify();
            WoBatchNotify_NO_12 = new WoBatchNotify();
            WoBatchNotify_NO_13 = new WoBatchNotify();
            WoBatchNotify_NO_14 = new WoBatchNotify();
            WoBatchNotify_NO_15 = new WoBatchNotify();
            WoBatchNotify_NO_16 = new WoBatchNotify();
            WoBatchNotify_NO_17 = new WoBatchNotify();
            WoBatchNotify_NO_18 = new WoBatchNotify();
            WoBatchNotify_NO_19 = new WoBatchNotify();
            WoBatchNotify_NO_20 = new WoBatchNotify();
            WoBatchNotify_NO_21 = new WoBatchNotify();
            WoBatchNotify_NO_22 = new WoBatchNotify();
            WoBatchNotify_NO_23 = new WoBatchNotify();
            WoBatchNotify_NO_24 = new WoBatchNotify();
            WoBatchNotify_NO_25 = new WoBatchNotify();
            WoBatchNotify_NO_26 = new WoBatchNotify();
            WoBatchNotify_NO_27 = new WoBatchNotify();
            WoBatchNotify_NO_28 = new WoBatchNotify();
            WoBatchNotify_NO_29 = new WoBatchNotify();
            WoBatchNotify_NO_30 = new WoBatchNotify();
            WoBatchNotify_NO_31 = new WoBatchNotify();
            WoBatchNotify_NO_32 = new WoBatchNotify();
            WoBatchNotify_NO_33 = new WoBatchNotify();
            WoBatchNotify_NO_34 = new WoBatchNotify();
            WoBatchNotify_NO_35 = new WoBatchNotify();
            // Position 36 is the last; the count is fixed here and does not follow ScaleNum or
            // Scale2Num from the system settings.
            WoBatchNotify_NO_36 = new WoBatchNotify();
        }

        /// <summary>
        /// A caller holding a scale number builds the name with two digits: scale 5 is
        /// WoBatchNotify_NO_05 and scale 36 is WoBatchNotify_NO_36; WoBatchNotify_NO_5 does not
        /// exist.
        /// </summary>
        public WoBatchNotify WoBatchNotify_NO_01 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_02 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_03 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_04 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_05 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_06 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_07 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_08 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_09 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_10 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_11 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_12 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_13 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_14 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_15 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_16 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_17 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_18 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_19 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_20 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_21 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_22 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_23 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_24 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_25 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_26 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_27 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_28 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_29 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_30 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_31 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_32 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_33 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_34 { get; private set; }
        public WoBatchNotify WoBatchNotify_NO_35 { get; private set; }
        /// <summary>
        /// A name past 36, such as WoBatchNotify_NO_37, matches no property, so a by-name lookup
        /// for it finds nothing.
        /// </summary>
        public WoBatchNotify WoBatchNotify_NO_36 { get; private set; }
    }
}
