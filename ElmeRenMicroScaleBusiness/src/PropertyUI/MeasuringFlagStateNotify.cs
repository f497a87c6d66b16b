/*
 * Tracks 24 numbered measuring flags and 24 work order strings as bindable state, with each number
 * passed on as a bucket number. A flag setter stores a new value, then raises
 * MeasuringFlagChangeEvent with the value and its number from 1 to 24, then raises
 * PropertyChanged. Assigning the value already held skips the custom event but still raises
 * PropertyChanged. Work order setters store the text and raise PropertyChanged on every
 * assignment, whether or not it changed. Each number has its own field and its own hand-written
 * property, and no state is shared across numbers.
 */
using System.ComponentModel;
using System;

namespace ElmeRen.MicroScale.Business.PropertyUI
{
    /// <summary>
    /// 测量状态
    /// </summary>
    public class MeasuringFlagStateNotify:INotifyPropertyChanged,IDisposable
    {
        /// <summary>
        /// Raised by every setter in this class, including assignments that repeat the value
        /// already held, so listeners can see repeated notifications for one property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes handlers synchronously on the caller's thread, and only when at least one
        /// handler is attached.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Delegate type for MeasuringFlagChangeEvent, despite its name. It receives the new flag
        /// value, the bucket number (1-based) written as a literal in each setter, and an object
        /// that every setter here passes as null.
        /// </summary>
        public delegate void MeasuringFlagChangeEventArgs(bool MeasuringFlag, int BucketNo,object obj); 
        /// <summary>
        /// Raised only on a real flag change, and always before the matching PropertyChanged. A
        /// handler can already read the new value from the property, but bound views have not
        /// refreshed yet.
        /// </summary>
        public event MeasuringFlagChangeEventArgs MeasuringFlagChangeEvent;

        #region Private fields formatters
        /// <summary>
        /// All flags start false, so a first assignment of false raises no
        /// MeasuringFlagChangeEvent, only PropertyChanged.
        /// </summary>
        private bool _MeasuringFlag_NO_01 = false;
        private bool _MeasuringFlag_NO_02 = false;
        private bool _MeasuringFlag_NO_03 = false;
        private bool _MeasuringFlag_NO_04 = false;
        private bool _MeasuringFlag_NO_05 = false;
        private bool _MeasuringFlag_NO_06 = false;
        private bool _MeasuringFlag_NO_07 = false;
        private bool _MeasuringFlag_NO_08 = false;
        private bool _MeasuringFlag_NO_09 = false;
        private bool _MeasuringFlag_NO_10 = false;
        private bool _MeasuringFlag_NO_11 = false;
        private bool _MeasuringFlag_NO_12 = false;
        private bool _MeasuringFlag_NO_13 = false;
        private bool _MeasuringFlag_NO_14 = false;
        private bool _MeasuringFlag_NO_15 = false;
        private bool _MeasuringFlag_NO_16 = false;
        private bool _MeasuringFlag_NO_17 = false;
        private bool _MeasuringFlag_NO_18 = false;
        private bool _MeasuringFlag_NO_19 = false;
        private bool _MeasuringFlag_NO_20 = false;
        private bool _MeasuringFlag_NO_21 = false;
        private bool _MeasuringFlag_NO_22 = false;
        private bool _MeasuringFlag_NO_23 = false;
        private bool _MeasuringFlag_NO_24 = false;

        /// <summary>
        /// Work orders start as empty strings, so getters return a non-null value until null is
        /// assigned.
        /// </summary>
        private string _WorkOrderNO_NO_01 = "";
        private string _WorkOrderNO_NO_02 = "";
        private string _WorkOrderNO_NO_03 = "";
        private string _WorkOrderNO_NO_04 = "";
        private string _WorkOrderNO_NO_05 = "";
        private string _WorkOrderNO_NO_06 = "";
        private string _WorkOrderNO_NO_07 = "";
        private string _WorkOrderNO_NO_08 = "";
        private string _WorkOrderNO_NO_09 = "";
        private string _WorkOrderNO_NO_10 = "";
        private string _WorkOrderNO_NO_11 = "";
        private string _WorkOrderNO_NO_12 = "";
        private string _WorkOrderNO_NO_13 = "";
        private string _WorkOrderNO_NO_14 = "";
        private string _WorkOrderNO_NO_15 = "";
        private string _WorkOrderNO_NO_16 = "";
        private string _WorkOrderNO_NO_17 = "";
        private string _WorkOrderNO_NO_18 = "";
        private string _WorkOrderNO_NO_19 = "";
        private string _WorkOrderNO_NO_20 = "";
        private string _WorkOrderNO_NO_21 = "";
        private string _WorkOrderNO_NO_22 = "";
        private string _WorkOrderNO_NO_23 = "";
        private string _WorkOrderNO_NO_24 = "";
        #endregion

        #region Public Fields
        /// <summary>
        /// This pattern is shared by all 24 flag properties. They differ only in the backing field,
        /// the number passed to the event and the name given to PropertyChanged.
        /// </summary>
        public bool MeasuringFlag_NO_01
        {
            get
            {
                return _MeasuringFlag_NO_01;
            }
            set
            {
                // The change test guards both the store and the custom event. Example: going from
                // false to true stores true and calls MeasuringFlagChangeEvent(true, 1, null); a
                // second true does neither.
                if (_MeasuringFlag_NO_01 != value)
                {
                    _MeasuringFlag_NO_01 = value;

                    // Checked on each call so the setter works with no subscriber; in that case
                    // the event is simply not raised.
                    if (MeasuringFlagChangeEvent != null)
                    { 
                      // The handler runs before PropertyChanged below. If it throws, the field
                      // already holds the new value, but no PropertyChanged is raised for this
                      // assignment.
                      MeasuringFlagChangeEvent(value,1,null);
                    }
                }
                // This sits outside the change test, so it fires on every assignment, including
                // one that repeats the current value.
                OnPropertyChanged("MeasuringFlag_NO_01");
            }
        }

        /// <summary>
        /// Same pattern as flag 1, with bucket number 2.
        /// </summary>
        public bool MeasuringFlag_NO_02
        {
            get
            {
                return _MeasuringFlag_NO_02;
            }
            set
            {
                if (_MeasuringFlag_NO_02 != value)
                {
                    _MeasuringFlag_NO_02 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 2, null);
                    }
                }

                // Same placement as flag 1: bound views are notified even when the value did not
                // change.
                OnPropertyChanged("MeasuringFlag_NO_02");
            }
        }
        /// <summary>
        /// Same pattern, with bucket number 3.
        /// </summary>
        public bool MeasuringFlag_NO_03
        {
            get
            {
                return _MeasuringFlag_NO_03;
            }
            set
            {
                if (_MeasuringFlag_NO_03 != value)
                {
                    _MeasuringFlag_NO_03 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 3, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_03");
            }
        }
        public bool MeasuringFlag_NO_04
        {
            get
            {
                return _MeasuringFlag_NO_04;
            }
            set
            {
                if (_MeasuringFlag_NO_04 != value)
                {
                    _MeasuringFlag_NO_04 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // The bucket number 4 is a literal in this setter. Copying a property for
                        // another bucket means updating this number, the field and the name string
                        // together.
                        MeasuringFlagChangeEvent(value, 4, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_04");
            }
        }
        /// <summary>
        /// Same pattern, with bucket number 5.
        /// </summary>
        public bool MeasuringFlag_NO_05
        {
            get
            {
                return _MeasuringFlag_NO_05;
            }
            set
            {
                if (_MeasuringFlag_NO_05 != value)
                {
                    _MeasuringFlag_NO_05 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 5, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_05");
            }
        }

        /// <summary>
        /// Same as flag 1, with bucket number 6.
        /// </summary>
        public bool MeasuringFlag_NO_06
        {
            get
            {
                return _MeasuringFlag_NO_06;
            }
            set
            {
                if (_MeasuringFlag_NO_06 != value)
                {
                    _MeasuringFlag_NO_06 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Example: flag 6 going from true to false raises
                        // MeasuringFlagChangeEvent(false, 6, null), so handlers receive falling
                        // transitions as well as rising ones.
                        MeasuringFlagChangeEvent(value,6, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_06");
            }
        }
        /// <summary>
        /// Same pattern, with bucket number 7.
        /// </summary>
        public bool MeasuringFlag_NO_07
        {
            get
            {
                return _MeasuringFlag_NO_07;
            }
            set
            {
                if (_MeasuringFlag_NO_07 != value)
                {
                    _MeasuringFlag_NO_07 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 7, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_07");
            }
        }
        /// <summary>
        /// Same pattern, with bucket number 8.
        /// </summary>
        public bool MeasuringFlag_NO_08
        {
            get
            {
                return _MeasuringFlag_NO_08;
            }
            set
            {
                if (_MeasuringFlag_NO_08 != value)
                {
                    _MeasuringFlag_NO_08 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 8, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_08");
            }
        }
        /// <summary>
        /// Same pattern, with bucket number 9.
        /// </summary>
        public bool MeasuringFlag_NO_09
        {
            get
            {
                return _MeasuringFlag_NO_09;
            }
            set
            {
                if (_MeasuringFlag_NO_09 != value)
                {
                    _MeasuringFlag_NO_09 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 9, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_09");
            }
        }
        public bool MeasuringFlag_NO_10
        {
            get
            {
                return _MeasuringFlag_NO_10;
            }
            set
            {
                if (_MeasuringFlag_NO_10 != value)
                {
                    _MeasuringFlag_NO_10 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Numbers run from 1 to 24 with no gaps, and each matches the two-digit
                        // suffix of its property name.
                        MeasuringFlagChangeEvent(value, 10, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_10");
            }
        }

        public bool MeasuringFlag_NO_11
        {
            get
            {
                return _MeasuringFlag_NO_11;
            }
            set
            {
                if (_MeasuringFlag_NO_11 != value)
                {
                    _MeasuringFlag_NO_11 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // If a handler assigns this same property the value just stored, the
                        // comparison sees no change and no second custom event is raised, though
                        // that assignment still raises PropertyChanged.
                        MeasuringFlagChangeEvent(value, 11, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_11");
            }
        }
        public bool MeasuringFlag_NO_12
        {
            get
            {
                return _MeasuringFlag_NO_12;
            }
            set
            {
                if (_MeasuringFlag_NO_12 != value)
                {
                    _MeasuringFlag_NO_12 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // The setter calls the handlers directly, so it does not return until
                        // every attached handler has finished.
                        MeasuringFlagChangeEvent(value, 12, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_12");
            }
        }
        public bool MeasuringFlag_NO_13
        {
            get
            {
                return _MeasuringFlag_NO_13;
            }
            set
            {
                if (_MeasuringFlag_NO_13 != value)
                {
                    _MeasuringFlag_NO_13 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 13, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_13");
            }
        }
        public bool MeasuringFlag_NO_14
        {
            get
            {
                return _MeasuringFlag_NO_14;
            }
            set
            {
                if (_MeasuringFlag_NO_14 != value)
                {
                    _MeasuringFlag_NO_14 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // As in every setter, the third argument is null; handlers identify the
                        // bucket only by the number.
                        MeasuringFlagChangeEvent(value, 14, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_14");
            }
        }
        public bool MeasuringFlag_NO_15
        {
            get
            {
                return _MeasuringFlag_NO_15;
            }
            set
            {
                if (_MeasuringFlag_NO_15 != value)
                {
                    _MeasuringFlag_NO_15 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 15, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_15");
            }
        }

        public bool MeasuringFlag_NO_16
        {
            get
            {
                return _MeasuringFlag_NO_16;
            }
            set
            {
                if (_MeasuringFlag_NO_16 != value)
                {
                    _MeasuringFlag_NO_16 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // The sender is not passed either, so a handler shared by several
                        // instances cannot tell from the arguments which instance raised it.
                        MeasuringFlagChangeEvent(value, 16, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_16");
            }
        }
        public bool MeasuringFlag_NO_17
        {
            get
            {
                return _MeasuringFlag_NO_17;
            }
            set
            {
                if (_MeasuringFlag_NO_17 != value)
                {
                    _MeasuringFlag_NO_17 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 17, null);
                    }
                }
                // Setting flags 16 and 17 in sequence produces two separate event and notification
                // pairs; there is no batching across numbers.
                OnPropertyChanged("MeasuringFlag_NO_17");
            }
        }
        public bool MeasuringFlag_NO_18
        {
            get
            {
                return _MeasuringFlag_NO_18;
            }
            set
            {
                if (_MeasuringFlag_NO_18 != value)
                {
                    _MeasuringFlag_NO_18 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 18, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_18");
            }
        }
        public bool MeasuringFlag_NO_19
        {
            get
            {
                return _MeasuringFlag_NO_19;
            }
            set
            {
                if (_MeasuringFlag_NO_19 != value)
                {
                    _MeasuringFlag_NO_19 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Example: setting flag 19 false, then true, then true again raises the
                        // custom event twice (for false is skipped if already false) and
                        // PropertyChanged three times.
                        MeasuringFlagChangeEvent(value, 19, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_19");
            }
        }
        public bool MeasuringFlag_NO_20
        {
            get
            {
                return _MeasuringFlag_NO_20;
            }
            set
            {
                if (_MeasuringFlag_NO_20 != value)
                {
                    _MeasuringFlag_NO_20 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Same ordering as the other flags: MeasuringFlagChangeEvent with 20
                        // first, then PropertyChanged for MeasuringFlag_NO_20.
                        MeasuringFlagChangeEvent(value, 20, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_20");
            }
        }

        public bool MeasuringFlag_NO_21
        {
            get
            {
                return _MeasuringFlag_NO_21;
            }
            set
            {
                if (_MeasuringFlag_NO_21 != value)
                {
                    _MeasuringFlag_NO_21 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Same pattern, with bucket number 21.
                        MeasuringFlagChangeEvent(value, 21, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_21");
            }
        }
        public bool MeasuringFlag_NO_22
        {
            get
            {
                return _MeasuringFlag_NO_22;
            }
            set
            {
                if (_MeasuringFlag_NO_22 != value)
                {
                    _MeasuringFlag_NO_22 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Same pattern, with bucket number 22.
                        MeasuringFlagChangeEvent(value, 22, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_22");
            }
        }
        public bool MeasuringFlag_NO_23
        {
            get
            {
                return _MeasuringFlag_NO_23;
            }
            set
            {
                if (_MeasuringFlag_NO_23 != value)
                {
                    _MeasuringFlag_NO_23 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        // Same pattern, with bucket number 23.
                        MeasuringFlagChangeEvent(value, 23, null);
                    }
                }
                OnPropertyChanged("MeasuringFlag_NO_23");
            }
        }
        /// <summary>
        /// The last flag property; 24 is the highest bucket number any setter passes.
        /// </summary>
        public bool MeasuringFlag_NO_24
        {
            get
            {
                return _MeasuringFlag_NO_24;
            }
            set
            {
                if (_MeasuringFlag_NO_24 != value)
                {
                    _MeasuringFlag_NO_24 = value;

                    if (MeasuringFlagChangeEvent != null)
                    {
                        MeasuringFlagChangeEvent(value, 24, null);
                    }
                }
                // Like all flag setters, this raises PropertyChanged even when the assignment left
                // the value unchanged.
                OnPropertyChanged("MeasuringFlag_NO_24");
            }
        }
        /// <summary>
        /// This pattern is shared by all 24 work order properties. Unlike the flags, they raise no
        /// custom event, only PropertyChanged.
        /// </summary>
        public string WorkOrderNO_NO_01
        {
            get
            {
                return _WorkOrderNO_NO_01;
            }
            set
            {
                // Strings are compared by value; this test only avoids a redundant store and does
                // not limit notification.
                if (_WorkOrderNO_NO_01 != value)
                {
                    _WorkOrderNO_NO_01 = value;
                }

                // Raised on every assignment, so setting the same work order text twice refreshes
                // bindings twice.
                OnPropertyChanged("WorkOrderNO_NO_01");
            }
        }
        public string WorkOrderNO_NO_02
        {
            get
            {
                return _WorkOrderNO_NO_02;
            }
            set
            {
                if (_WorkOrderNO_NO_02 != value)
                {
                    _WorkOrderNO_NO_02 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_02");
            }
        }
        public string WorkOrderNO_NO_03
        {
            get
            {
                return _WorkOrderNO_NO_03;
            }
            set
            {
                if (_WorkOrderNO_NO_03 != value)
                {
                    _WorkOrderNO_NO_03 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_03");
            }
        }
        public string WorkOrderNO_NO_04
        {
            get
            {
                return _WorkOrderNO_NO_04;
            }
            set
            {
                if (_WorkOrderNO_NO_04 != value)
                {
                    // Null is accepted: "" differs from null, so the field becomes null and the
                    // getter returns null afterwards.
                    _WorkOrderNO_NO_04 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_04");
            }
        }
        public string WorkOrderNO_NO_05
        {
            get
            {
                return _WorkOrderNO_NO_05;
            }
            set
            {
                if (_WorkOrderNO_NO_05 != value)
                {
                    _WorkOrderNO_NO_05 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_05");
            }
        }

        /// <summary>
        /// Same as work order 1, for number 6. This class does not link it to MeasuringFlag_NO_06,
        /// so setting one never changes the other.
        /// </summary>
        public string WorkOrderNO_NO_06
        {
            get
            {
                return _WorkOrderNO_NO_06;
            }
            set
            {
                if (_WorkOrderNO_NO_06 != value)
                {
                    _WorkOrderNO_NO_06 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_06");
            }
        }
        public string WorkOrderNO_NO_07
        {
            get
            {
                return _WorkOrderNO_NO_07;
            }
            set
            {
                if (_WorkOrderNO_NO_07 != value)
                {
                    _WorkOrderNO_NO_07 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_07");
            }
        }
        public string WorkOrderNO_NO_08
        {
            get
            {
                return _WorkOrderNO_NO_08;
            }
            set
            {
                if (_WorkOrderNO_NO_08 != value)
                {
                    _WorkOrderNO_NO_08 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_08");
            }
        }
        public string WorkOrderNO_NO_09
        {
            get
            {
                return _WorkOrderNO_NO_09;
            }
            set
            {
                if (_WorkOrderNO_NO_09 != value)
                {
                    _WorkOrderNO_NO_09 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_09");
            }
        }
        public string WorkOrderNO_NO_10
        {
            get
            {
                return _WorkOrderNO_NO_10;
            }
            set
            {
                if (_WorkOrderNO_NO_10 != value)
                {
                    _WorkOrderNO_NO_10 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_10");
            }
        }

        /// <summary>
        /// The work order and the flag for the same number are kept in separate fields and updated
        /// by separate calls, so both must be set when both change.
        /// </summary>
        public string WorkOrderNO_NO_11
        {
            get
            {
                return _WorkOrderNO_NO_11;
            }
            set
            {
                if (_WorkOrderNO_NO_11 != value)
                {
                    _WorkOrderNO_NO_11 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_11");
            }
        }
        public string WorkOrderNO_NO_12
        {
            get
            {
                return _WorkOrderNO_NO_12;
            }
            set
            {
                if (_WorkOrderNO_NO_12 != value)
                {
                    _WorkOrderNO_NO_12 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_12");
            }
        }
        public string WorkOrderNO_NO_13
        {
            get
            {
                return _WorkOrderNO_NO_13;
            }
            set
            {
                if (_WorkOrderNO_NO_13 != value)
                {
                    // Same pattern, for number 13.
                    _WorkOrderNO_NO_13 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_13");
            }
        }
        public string WorkOrderNO_NO_14
        {
            get
            {
                return _WorkOrderNO_NO_14;
            }
            set
            {
                if (_WorkOrderNO_NO_14 != value)
                {
                    _WorkOrderNO_NO_14 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_14");
            }
        }
        public string WorkOrderNO_NO_15
        {
            get
            {
                return _WorkOrderNO_NO_15;
            }
            set
            {
                if (_WorkOrderNO_NO_15 != value)
                {
                    _WorkOrderNO_NO_15 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_15");
            }
        }

        /// <summary>
        /// Same pattern, for number 16.
        /// </summary>
        public string WorkOrderNO_NO_16
        {
            get
            {
                return _WorkOrderNO_NO_16;
            }
            set
            {
                if (_WorkOrderNO_NO_16 != value)
                {
                    _WorkOrderNO_NO_16 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_16");
            }
        }
        public string WorkOrderNO_NO_17
        {
            get
            {
                return _WorkOrderNO_NO_17;
            }
            set
            {
                if (_WorkOrderNO_NO_17 != value)
                {
                    _WorkOrderNO_NO_17 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_17");
            }
        }
        public string WorkOrderNO_NO_18
        {
            get
            {
                return _WorkOrderNO_NO_18;
            }
            set
            {
                if (_WorkOrderNO_NO_18 != value)
                {
                    // Same pattern, for number 18.
                    _WorkOrderNO_NO_18 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_18");
            }
        }
        public string WorkOrderNO_NO_19
        {
            get
            {
                return _WorkOrderNO_NO_19;
            }
            set
            {
                if (_WorkOrderNO_NO_19 != value)
                {
                    _WorkOrderNO_NO_19 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_19");
            }
        }
        public string WorkOrderNO_NO_20
        {
            get
            {
                return _WorkOrderNO_NO_20;
            }
            set
            {
                if (_WorkOrderNO_NO_20 != value)
                {
                    _WorkOrderNO_NO_20 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_20");
            }
        }

        /// <summary>
        /// Same pattern, for number 21.
        /// </summary>
        public string WorkOrderNO_NO_21
        {
            get
            {
                return _WorkOrderNO_NO_21;
            }
            set
            {
                if (_WorkOrderNO_NO_21 != value)
                {
                    _WorkOrderNO_NO_21 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_21");
            }
        }
        public string WorkOrderNO_NO_22
        {
            get
            {
                return _WorkOrderNO_NO_22;
            }
            set
            {
                if (_WorkOrderNO_NO_22 != value)
                {
                    _WorkOrderNO_NO_22 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_22");
            }
        }
        public string WorkOrderNO_NO_23
        {
            get
            {
                return _WorkOrderNO_NO_23;
            }
            set
            {
                if (_WorkOrderNO_NO_23 != value)
                {
                    _WorkOrderNO_NO_23 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_23");
            }
        }
        /// <summary>
        /// The last work order property; like the others, it notifies even for unchanged text.
        /// </summary>
        public string WorkOrderNO_NO_24
        {
            get
            {
                return _WorkOrderNO_NO_24;
            }
            set
            {
                if (_WorkOrderNO_NO_24 != value)
                {
                    _WorkOrderNO_NO_24 = value;
                }

                OnPropertyChanged("WorkOrderNO_NO_24");
            }
        } 
        #endregion


        #region Dispose
        /// <summary>
        /// Empty: disposing releases nothing and leaves the handlers of both events attached.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }
}
