/*
 * Keeps forty-eight bucket value objects of type BucketRealTimeValueNotify, numbered 1 to 48, and
 * merges their measuring-flag notifications into one event that outside code can subscribe to
 * once. The constructor first builds every bucket object with its own number, then attaches one
 * shared private handler to each object's MeasuringFlagChangeEvent. When any bucket raises its
 * flag change, the handler forwards the flag and the bucket number through this class's own
 * MeasuringFlagChangeEvent, with null as the third argument. Each bucket is reached through a
 * numbered property backed by a private field, so callers and bindings address a bucket by the
 * suffix of the property name.
 */
using AutoScale.BLL;
using AutoScale.Model;
using System.ComponentModel;
using System.IO.Ports;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// The class is a container that a UI can bind to as a whole. The numbered properties only hand
    /// out references to bucket objects, so a listener that needs a bucket's own values must
    /// subscribe to or bind against that bucket object, not to this container.
    /// </summary>
    public class BucketRealValueNotify : INotifyPropertyChanged
    {
        /// <summary>
        /// Standard INotifyPropertyChanged event. It stays null until a binding or other listener
        /// subscribes, which is why the raise below goes through the null-conditional call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this instance as sender and the given name. The name is
        /// passed through unchecked, so a caller must supply the exact property name, for example
        /// "BucketRealTimeValueNotify_NO_05", for a listener that compares names to react to it.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            // The ?.Invoke form reads the delegate once, so with no subscribers nothing happens,
            // and a subscriber removed between the check and the call cannot cause a null
            // reference.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// PropertyUI监听测量是否完成触发委托事件，通知StationReceiver改变捆包站点装车完成标志位
        /// </summary>
        /// <param name="MeasuringFlag"></param>
        /// <param name="BucketNo"></param>
        /// <param name="obj"></param>
        public delegate void MeasuringFlagChangeEventArgs(bool MeasuringFlag, int BucketNo, object obj);
        /// <summary>
        /// Aggregated event that outside code subscribes to once instead of to all 48 bucket
        /// objects. It fires for a flag change from any bucket and carries that bucket's number, so
        /// one handler can tell buckets apart. The third argument is always null when raised from
        /// this class.
        /// </summary>
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        /// <summary>
        /// Order matters here: all 48 objects must exist before the subscription block runs,
        /// because attaching a handler to a property that is still null would throw a
        /// NullReferenceException. Constructing this class wires every bucket immediately. No
        /// member unsubscribes, so each bucket object keeps a reference back to this instance
        /// through its event for as long as it lives.
        /// </summary>
        public BucketRealValueNotify()
        {
            // Each bucket is given its number, equal to the two-digit suffix of its property, so
            // NO_01 gets 1 and NO_48 gets 48. Keep these in step when editing. Listeners of this
            // class only receive the int that the bucket object passes to its event, and nothing
            // here checks that int against the property the bucket sits in.
            BucketRealTimeValueNotify_NO_01 = new BucketRealTimeValueNotify(1);
            BucketRealTimeValueNotify_NO_02 = new BucketRealTimeValueNotify(2);
            BucketRealTimeValueNotify_NO_03 = new BucketRealTimeValueNotify(3);
            BucketRealTimeValueNotify_NO_04 = new BucketRealTimeValueNotify(4);
            BucketRealTimeValueNotify_NO_05 = new BucketRealTimeValueNotify(5);
            BucketRealTimeValueNotify_NO_06 = new BucketRealTimeValueNotify(6);
            BucketRealTimeValueNotify_NO_07 = new BucketRealTimeValueNotify(7);
            BucketRealTimeValueNotify_NO_08 = new BucketRealTimeValueNotify(8);
            BucketRealTimeValueNotify_NO_09 = new BucketRealTimeValueNotify(9);
            BucketRealTimeValueNotify_NO_10 = new BucketRealTimeValueNotify(10);
            BucketRealTimeValueNotify_NO_11 = new BucketRealTimeValueNotify(11);
            BucketRealTimeValueNotify_NO_12 = new BucketRealTimeValueNotify(12);
            BucketRealTimeValueNotify_NO_13 = new BucketRealTimeValueNotify(13);
            BucketRealTimeValueNotify_NO_14 = new BucketRealTimeValueNotify(14);
            BucketRealTimeValueNotify_NO_15 = new BucketRealTimeValueNotify(15);
            BucketRealTimeValueNotify_NO_16 = new BucketRealTimeValueNotify(16);
            BucketRealTimeValueNotify_NO_17 = new BucketRealTimeValueNotify(17);
            BucketRealTimeValueNotify_NO_18 = new BucketRealTimeValueNotify(18);
            BucketRealTimeValueNotify_NO_19 = new BucketRealTimeValueNotify(19);
            BucketRealTimeValueNotify_NO_20 = new BucketRealTimeValueNotify(20);
            BucketRealTimeValueNotify_NO_21 = new BucketRealTimeValueNotify(21);
            BucketRealTimeValueNotify_NO_22 = new BucketRealTimeValueNotify(22);
            BucketRealTimeValueNotify_NO_23 = new BucketRealTimeValueNotify(23);
            BucketRealTimeValueNotify_NO_24 = new BucketRealTimeValueNotify(24);
            // The same pattern continues for every bucket; for example the object stored in
            // BucketRealTimeValueNotify_NO_25 is built with 25, so a flag change it reports as 25
            // can be traced back to that property by its suffix.
            BucketRealTimeValueNotify_NO_25 = new BucketRealTimeValueNotify(25);
            BucketRealTimeValueNotify_NO_26 = new BucketRealTimeValueNotify(26);
            BucketRealTimeValueNotify_NO_27 = new BucketRealTimeValueNotify(27);
            BucketRealTimeValueNotify_NO_28 = new BucketRealTimeValueNotify(28);
            BucketRealTimeValueNotify_NO_29 = new BucketRealTimeValueNotify(29);
            BucketRealTimeValueNotify_NO_30 = new BucketRealTimeValueNotify(30);
            BucketRealTimeValueNotify_NO_31 = new BucketRealTimeValueNotify(31);
            BucketRealTimeValueNotify_NO_32 = new BucketRealTimeValueNotify(32);
            BucketRealTimeValueNotify_NO_33 = new BucketRealTimeValueNotify(33);
            BucketRealTimeValueNotify_NO_34 = new BucketRealTimeValueNotify(34);
            BucketRealTimeValueNotify_NO_35 = new BucketRealTimeValueNotify(35);
            BucketRealTimeValueNotify_NO_36 = new BucketRealTimeValueNotify(36);
            BucketRealTimeValueNotify_NO_37 = new BucketRealTimeValueNotify(37);
            BucketRealTimeValueNotify_NO_38 = new BucketRealTimeValueNotify(38);
            BucketRealTimeValueNotify_NO_39 = new BucketRealTimeValueNotify(39);
            BucketRealTimeValueNotify_NO_40 = new BucketRealTimeValueNotify(40);
            BucketRealTimeValueNotify_NO_41 = new BucketRealTimeValueNotify(41);
            BucketRealTimeValueNotify_NO_42 = new BucketRealTimeValueNotify(42);
            BucketRealTimeValueNotify_NO_43 = new BucketRealTimeValueNotify(43);
            BucketRealTimeValueNotify_NO_44 = new BucketRealTimeValueNotify(44);
            BucketRealTimeValueNotify_NO_45 = new BucketRealTimeValueNotify(45);
            BucketRealTimeValueNotify_NO_46 = new BucketRealTimeValueNotify(46);
            BucketRealTimeValueNotify_NO_47 = new BucketRealTimeValueNotify(47);
            // Last of the 48 buckets. Adding a bucket means adding a field, a property, a
            // construction line here and a subscription line below, because nothing in this class
            // loops over the buckets or derives the count.
            BucketRealTimeValueNotify_NO_48 = new BucketRealTimeValueNotify(48);


            // Every bucket gets the same handler, and each += adds it once. Running this block a
            // second time, or subscribing the same handler again elsewhere, would forward each
            // flag change twice to listeners of this class.
            BucketRealTimeValueNotify_NO_01.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_02.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_03.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_04.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_05.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_06.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_07.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_08.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_09.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_10.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_11.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_12.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_13.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_14.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_15.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_16.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_17.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_18.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_19.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_20.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_21.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_22.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_23.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            // A subscription line must refer to the same bucket as its construction line above;
            // pointing two lines at one bucket would relay that bucket's changes twice and leave
            // another bucket unrelayed.
            BucketRealTimeValueNotify_NO_24.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_25.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_26.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_27.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_28.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_29.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_30.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_31.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_32.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_33.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_34.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_35.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_36.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_37.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_38.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_39.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_40.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_41.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_42.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_43.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_44.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_45.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_46.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            BucketRealTimeValueNotify_NO_47.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;
            // Subscription for the last bucket. A bucket created above without a matching line in
            // this block would still raise its own event, but those changes would never reach this
            // class's MeasuringFlagChangeEvent.
            BucketRealTimeValueNotify_NO_48.MeasuringFlagChangeEvent += BucketRealTimeValueNotify_MeasuringFlagChangeEvent;

        }

        /// <summary>
        /// Shared relay for all 48 buckets. Its (bool, int) signature has to match the delegate
        /// behind the bucket event. It does not look at which object fired, so it relies entirely
        /// on the BucketNo argument. Example: if bucket NO_07 raises its event with true and 7,
        /// listeners of this class receive true, 7 and null.
        /// </summary>
        private void BucketRealTimeValueNotify_MeasuringFlagChangeEvent(bool MeasuringFlag, int BucketNo)
        {
            // With no subscriber on this class the notification is dropped without error. Because
            // the third argument is null, a listener cannot get the bucket object from the event
            // and must look it up through the numbered property matching BucketNo if it needs it.
            MeasuringFlagChangeEvent?.Invoke(MeasuringFlag, BucketNo, null);
        }

        /// <summary>
        /// Backing fields for the 48 buckets. They start null and are written only by the
        /// constructor and by the property setters, so any code reading them before construction
        /// finishes sees null.
        /// </summary>
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_01;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_02;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_03;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_04;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_05;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_06;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_07;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_08;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_09;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_10;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_11;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_12;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_13;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_14;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_15;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_16;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_17;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_18;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_19;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_20;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_21;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_22;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_23;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_24;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_25;
        /// <summary>
        /// Field names follow the same zero-padded two-digit suffix as the properties, from _NO_01
        /// to _NO_48, so a property and its field can be matched by that suffix.
        /// </summary>
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_26;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_27;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_28;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_29;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_30;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_31;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_32;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_33;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_34;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_35;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_36;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_37;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_38;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_39;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_40;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_41;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_42;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_43;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_44;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_45;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_46;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_47;
        private BucketRealTimeValueNotify _BucketRealTimeValueNotify_NO_48;



        /// <summary>
        /// Plain pass-through property: the getter returns the field and the setter only stores the
        /// new reference. Assigning a new bucket object here neither raises PropertyChanged nor
        /// moves the flag-change subscription. The replacement's flag changes do not reach
        /// MeasuringFlagChangeEvent, while the old object, still subscribed, keeps forwarding
        /// whatever it raises.
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_01 { get => _BucketRealTimeValueNotify_NO_01; set => _BucketRealTimeValueNotify_NO_01 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_02 { get => _BucketRealTimeValueNotify_NO_02; set => _BucketRealTimeValueNotify_NO_02 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_03 { get => _BucketRealTimeValueNotify_NO_03; set => _BucketRealTimeValueNotify_NO_03 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_04 { get => _BucketRealTimeValueNotify_NO_04; set => _BucketRealTimeValueNotify_NO_04 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_05 { get => _BucketRealTimeValueNotify_NO_05; set => _BucketRealTimeValueNotify_NO_05 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_06 { get => _BucketRealTimeValueNotify_NO_06; set => _BucketRealTimeValueNotify_NO_06 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_07 { get => _BucketRealTimeValueNotify_NO_07; set => _BucketRealTimeValueNotify_NO_07 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_08 { get => _BucketRealTimeValueNotify_NO_08; set => _BucketRealTimeValueNotify_NO_08 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_09 { get => _BucketRealTimeValueNotify_NO_09; set => _BucketRealTimeValueNotify_NO_09 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_10 { get => _BucketRealTimeValueNotify_NO_10; set => _BucketRealTimeValueNotify_NO_10 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_11 { get => _BucketRealTimeValueNotify_NO_11; set => _BucketRealTimeValueNotify_NO_11 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_12 { get => _BucketRealTimeValueNotify_NO_12; set => _BucketRealTimeValueNotify_NO_12 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_13 { get => _BucketRealTimeValueNotify_NO_13; set => _BucketRealTimeValueNotify_NO_13 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_14 { get => _BucketRealTimeValueNotify_NO_14; set => _BucketRealTimeValueNotify_NO_14 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_15 { get => _BucketRealTimeValueNotify_NO_15; set => _BucketRealTimeValueNotify_NO_15 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_16 { get => _BucketRealTimeValueNotify_NO_16; set => _BucketRealTimeValueNotify_NO_16 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_17 { get => _BucketRealTimeValueNotify_NO_17; set => _BucketRealTimeValueNotify_NO_17 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_18 { get => _BucketRealTimeValueNotify_NO_18; set => _BucketRealTimeValueNotify_NO_18 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_19 { get => _BucketRealTimeValueNotify_NO_19; set => _BucketRealTimeValueNotify_NO_19 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_20 { get => _BucketRealTimeValueNotify_NO_20; set => _BucketRealTimeValueNotify_NO_20 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_21 { get => _BucketRealTimeValueNotify_NO_21; set => _BucketRealTimeValueNotify_NO_21 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_22 { get => _BucketRealTimeValueNotify_NO_22; set => _BucketRealTimeValueNotify_NO_22 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_23 { get => _BucketRealTimeValueNotify_NO_23; set => _BucketRealTimeValueNotify_NO_23 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_24 { get => _BucketRealTimeValueNotify_NO_24; set => _BucketRealTimeValueNotify_NO_24 = value; }
        /// <summary>
        /// A listener that receives BucketNo 25 from MeasuringFlagChangeEvent finds the matching
        /// bucket through this property, as long as the object stored here was built with 25.
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_25 { get => _BucketRealTimeValueNotify_NO_25; set => _BucketRealTimeValueNotify_NO_25 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_26 { get => _BucketRealTimeValueNotify_NO_26; set => _BucketRealTimeValueNotify_NO_26 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_27 { get => _BucketRealTimeValueNotify_NO_27; set => _BucketRealTimeValueNotify_NO_27 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_28 { get => _BucketRealTimeValueNotify_NO_28; set => _BucketRealTimeValueNotify_NO_28 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_29 { get => _BucketRealTimeValueNotify_NO_29; set => _BucketRealTimeValueNotify_NO_29 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_30 { get => _BucketRealTimeValueNotify_NO_30; set => _BucketRealTimeValueNotify_NO_30 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_31 { get => _BucketRealTimeValueNotify_NO_31; set => _BucketRealTimeValueNotify_NO_31 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_32 { get => _BucketRealTimeValueNotify_NO_32; set => _BucketRealTimeValueNotify_NO_32 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_33 { get => _BucketRealTimeValueNotify_NO_33; set => _BucketRealTimeValueNotify_NO_33 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_34 { get => _BucketRealTimeValueNotify_NO_34; set => _BucketRealTimeValueNotify_NO_34 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_35 { get => _BucketRealTimeValueNotify_NO_35; set => _BucketRealTimeValueNotify_NO_35 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_36 { get => _BucketRealTimeValueNotify_NO_36; set => _BucketRealTimeValueNotify_NO_36 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_37 { get => _BucketRealTimeValueNotify_NO_37; set => _BucketRealTimeValueNotify_NO_37 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_38 { get => _BucketRealTimeValueNotify_NO_38; set => _BucketRealTimeValueNotify_NO_38 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_39 { get => _BucketRealTimeValueNotify_NO_39; set => _BucketRealTimeValueNotify_NO_39 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_40 { get => _BucketRealTimeValueNotify_NO_40; set => _BucketRealTimeValueNotify_NO_40 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_41 { get => _BucketRealTimeValueNotify_NO_41; set => _BucketRealTimeValueNotify_NO_41 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_42 { get => _BucketRealTimeValueNotify_NO_42; set => _BucketRealTimeValueNotify_NO_42 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_43 { get => _BucketRealTimeValueNotify_NO_43; set => _BucketRealTimeValueNotify_NO_43 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_44 { get => _BucketRealTimeValueNotify_NO_44; set => _BucketRealTimeValueNotify_NO_44 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_45 { get => _BucketRealTimeValueNotify_NO_45; set => _BucketRealTimeValueNotify_NO_45 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_46 { get => _BucketRealTimeValueNotify_NO_46; set => _BucketRealTimeValueNotify_NO_46 = value; }
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_47 { get => _BucketRealTimeValueNotify_NO_47; set => _BucketRealTimeValueNotify_NO_47 = value; }
        /// <summary>
        /// Last accessor. The same pass-through rules hold for every property from NO_01 to NO_48,
        /// and a null assigned here is stored as given, so later readers of the property get null.
        /// </summary>
        public BucketRealTimeValueNotify BucketRealTimeValueNotify_NO_48 { get => _BucketRealTimeValueNotify_NO_48; set => _BucketRealTimeValueNotify_NO_48 = value; }
    }
}
