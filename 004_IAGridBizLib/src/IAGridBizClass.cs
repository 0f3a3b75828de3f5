/*
 * Exposes a COM grid component to .NET. IAGridBizClass binds each grid operation to a dispatch ID
 * on the native object and declares _DIAGridBizEvents as its event source. Event subscription runs
 * through _DIAGridBizEvents_EventProvider, which holds a lock on itself and finds the connection
 * point for that interface on first use. It then creates and advises one
 * _DIAGridBizEvents_SinkHelper per added handler, whose methods forward the callback arguments to
 * the stored delegate. When the only remaining sink is removed, the provider releases the
 * connection point and clears its list, so the next add starts with a fresh lookup.
 */
namespace IAGridBizLib {
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Receives callbacks from the native connection point. Each instance is advised separately and
    /// carries a handler for only one of the two events, which the provider sets right after
    /// Advise.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DIAGridBizEvents_SinkHelper : _DIAGridBizEvents {
        
        /// <summary>
        /// Set only by add_OnCheckBoxClicked; it stays null on sinks created for push-button
        /// handlers, so their OnCheckBoxClicked calls do nothing.
        /// </summary>
        public _DIAGridBizEvents_OnCheckBoxClickedEventHandler m_OnCheckBoxClickedDelegate;
        
        public _DIAGridBizEvents_OnPushButtonClickedEventHandler m_OnPushButtonClickedDelegate;
        
        /// <summary>
        /// Cookie returned by IConnectionPoint.Advise; the remove methods pass it to Unadvise to
        /// detach exactly this sink.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The column, row and value are passed through unchanged in native order.
        /// </summary>
        public void OnCheckBoxClicked(int nCol, int nRow, int nValue) {
            // Null when this sink was created for the other event; the call is then dropped
            // instead of throwing a NullReferenceException.
            if ((this.m_OnCheckBoxClickedDelegate != null)) {
                this.m_OnCheckBoxClickedDelegate(nCol, nRow, nValue);
            }
        }
        
        /// <summary>
        /// Same forwarding as OnCheckBoxClicked, without a value argument; dropped when this sink
        /// holds a checkbox handler instead.
        /// </summary>
        public void OnPushButtonClicked(int nCol, int nRow) {
            if ((this.m_OnPushButtonClickedDelegate != null)) {
                this.m_OnPushButtonClickedDelegate(nCol, nRow);
            }
        }
        
        /// <summary>
        /// Only code in this assembly can create sinks; the fields start empty and are filled after
        /// Advise returns a cookie.
        /// </summary>
        internal _DIAGridBizEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnCheckBoxClickedDelegate = null;
            this.m_OnPushButtonClickedDelegate = null;
        }
    }
    
    /// <summary>
    /// Implements add and remove for the two events on top of a COM connection point. The add and
    /// remove methods touch the list and the connection point only while holding Monitor on this
    /// instance.
    /// </summary>
    internal sealed class _DIAGridBizEvents_EventProvider : _DIAGridBizEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Set once by the constructor and read only by Init to look up the connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// One entry per added handler, in add order; null until the first add and null again after
        /// the last removal.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null before the first add and after the last sink is removed; the add methods test it to
        /// decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Asks the container for the connection point keyed by the GUID of the event interface,
        /// then starts an empty sink list. If FindConnectionPoint fails, the exception leaves
        /// through the add call before the field is assigned, so a later add tries again.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pConnectionPoint = null;
            System.Guid _uuid = typeof(_DIAGridBizEvents).GUID;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref _uuid, out pConnectionPoint);
            this.m_ConnectionPoint = pConnectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Each call advises a new sink, so adding the same delegate twice gives two sinks and the
        /// handler runs twice per event.
        /// </summary>
        public void add_OnCheckBoxClicked(_DIAGridBizEvents_OnCheckBoxClickedEventHandler pDelegate) {
            // Locking this serializes adds and removes, so the lazy Init, the list and the
            // connection point change together.
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DIAGridBizEvents_SinkHelper EventSink = new _DIAGridBizEvents_SinkHelper();
                int dwCookie = 0;
                // Advise runs before the cookie and delegate are stored; if it throws, no sink is
                // added to the list and the finally block still releases the lock.
                this.m_ConnectionPoint.Advise(EventSink, out dwCookie);
                EventSink.m_dwCookie = dwCookie;
                EventSink.m_OnCheckBoxClickedDelegate = pDelegate;
                this.m_aEventSinkHelpers.Add(EventSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes only the first sink whose checkbox delegate is equal to pDelegate by
        /// Delegate.Equals. A delegate that was never added leaves everything unchanged.
        /// </summary>
        public void remove_OnCheckBoxClicked(_DIAGridBizEvents_OnCheckBoxClickedEventHandler pDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                // Null when nothing has been added yet or the last sink was already removed;
                // removal is then a no-op.
                if ((this.m_aEventSinkHelpers != null)) {
                    // Count is read before any removal. The loop breaks right after a RemoveAt, so
                    // the value is only used while the list is still unchanged.
                    int Count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((i < Count)) {
                        do  {
                            _DIAGridBizEvents_SinkHelper EventSink = ((_DIAGridBizEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            // Sinks made for push-button handlers have a null checkbox delegate
                            // and are skipped here.
                            if (((EventSink.m_OnCheckBoxClickedDelegate != null) 
                                        && EventSink.m_OnCheckBoxClickedDelegate.Equals(pDelegate))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                // Unadvise takes the cookie saved at Advise time, so only this
                                // sink is disconnected from the native side.
                                this.m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                                // Count is the size before removal. With 2 sinks, removing one
                                // leaves 1 and the connection point is kept. With 1 sink, the list
                                // is now empty and the teardown below runs.
                                if ((Count > 1)) {
                                    break;
                                }
                                // Releases the runtime wrapper's reference to the connection point
                                // and nulls both fields, so the next add calls Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < Count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Mirrors add_OnCheckBoxClicked but stores the handler in the push-button slot of a new
        /// sink. Both events share one sink list and one connection point.
        /// </summary>
        public void add_OnPushButtonClicked(_DIAGridBizEvents_OnPushButtonClickedEventHandler pDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                _DIAGridBizEvents_SinkHelper EventSink = new _DIAGridBizEvents_SinkHelper();
                int dwCookie = 0;
                this.m_ConnectionPoint.Advise(EventSink, out dwCookie);
                EventSink.m_dwCookie = dwCookie;
                EventSink.m_OnPushButtonClickedDelegate = pDelegate;
                this.m_aEventSinkHelpers.Add(EventSink);
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Mirrors remove_OnCheckBoxClicked but matches on the push-button delegate. The teardown
        /// test counts sinks of both events, so the connection point is kept while any handler of
        /// either event remains.
        /// </summary>
        public void remove_OnPushButtonClicked(_DIAGridBizEvents_OnPushButtonClickedEventHandler pDelegate) {
            System.Threading.Monitor.Enter(this);
            try {
                if ((this.m_aEventSinkHelpers != null)) {
                    int Count = this.m_aEventSinkHelpers.Count;
                    int i = 0;
                    if ((i < Count)) {
                        do  {
                            _DIAGridBizEvents_SinkHelper EventSink = ((_DIAGridBizEvents_SinkHelper)(this.m_aEventSinkHelpers[i]));
                            if (((EventSink.m_OnPushButtonClickedDelegate != null) 
                                        && EventSink.m_OnPushButtonClickedDelegate.Equals(pDelegate))) {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(EventSink.m_dwCookie);
                                if ((Count > 1)) {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            i = (i + 1);
                        }
                        while ((i < Count));
                    }
                }
            }
            finally {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when container does not implement
        /// IConnectionPointContainer. The connection point itself is looked up later, on the first
        /// add.
        /// </summary>
        public _DIAGridBizEvents_EventProvider(object container) {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs Finalize through reflection on this instance, then suppresses finalization so the
        /// garbage collector does not run it a second time.
        /// </summary>
        public void Dispose() {
            typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Declares the native grid class for COM activation, with the Guid as its class ID.
    /// ComSourceInterfaces names _DIAGridBizEvents as the event source interface. The name list
    /// ends in a doubled null character, as that attribute's string format requires.
    /// </summary>
    [ComImport()]
    [Guid("A4793883-7733-4E26-9868-2B01505E4072")]
    [ComSourceInterfaces("IAGridBizLib._DIAGridBizEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class IAGridBizClass : _DIAGridBiz, IAGridBiz, _DIAGridBizEvents_Event {
        
        /// <summary>
        /// No member here has a managed body. InternalCall hands each call to the runtime, which
        /// forwards it to the COM object by its DispId. PreserveSig returns the native result as
        /// declared rather than turning a failure code into an exception. The IDs run from 16 to 81
        /// in declaration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern int SetNumberCols(int nCols);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern int SetColWidth(int nCol, int nWidth);
        
        /// <summary>
        /// The text is marshaled as a BSTR. Column comes before row here and in every other cell
        /// method of this class, such as SetNumber, SetBool, SetType, RedrawCell and SetLabelText.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern int SetText(int nCol, int nRow, [MarshalAs(UnmanagedType.BStr)] string szText);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern int AppendRow();
        
        /// <summary>
        /// The native BSTR result is converted to a managed string by the marshaler; GetLabelText
        /// and GetFilePathName return their strings the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetText(int nCol, int nRow);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern int SetFastMode(int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern int DeleteRow(int nRow);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern int SetNumber(int nCol, int nRow, double fNum);
        
        /// <summary>
        /// Because the signature is preserved, the native double is returned as is, and this getter
        /// has no separate int status value to check.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern double GetNumber(int nCol, int nRow);
        
        /// <summary>
        /// The flag is declared as an int, not bool, so the marshaler performs no conversion and
        /// the caller passes the integer value unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern int SetBool(int nCol, int nRow, int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern int GetBool(int nCol, int nRow);
        
        /// <summary>
        /// Alignment is a 16-bit short here and in SetAlignment, while the type codes of SetType
        /// and SetColDefaultType are 32-bit ints; an int variable passed as an alignment needs an
        /// explicit cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern int SetColDefaultAlign(int nCol, short nAlign);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern int SetType(int nCol, int nRow, int nType);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern int SetColDefaultType(int nCol, int nType);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern int SetAlignment(int nCol, int nRow, short nAlign);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern int LockColumns(int nCol);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern int SetReadOnly(int nCol, int nRow, int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern int SetColDefaultReadOnly(int nCol, int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern int RedrawCell(int nCol, int nRow);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern int EnableColSwapping(int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern int SetTHNumberRows(int nRows);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern int SetTHHeight(int nHeight);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(38)]
        public virtual extern int SetTHRowHeight(int nRow, int nHeight);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern int SetSHNumberCols(int nCols);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern int SetSHWidth(int nWidth);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        public virtual extern int SetSHColWidth(int nCol, int nWidth);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern int RedrawRow(int nRow);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        public virtual extern int RedrawCol(int nCol);
        
        /// <summary>
        /// Takes the start column and start row, then the end column and end row, in that order.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        public virtual extern int RedrawRange(int nStartCol, int nStartRow, int nEndCol, int nEndRow);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        public virtual extern int RedrawAll();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        public virtual extern int SortBy(int nCol, int nFlag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        public virtual extern int EnableSort(int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        public virtual extern int GotoRow(int nRow);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        public virtual extern int EnableAlternativeColor(int bSet);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern int SetAlternativeColor(int colorFirst, int colorSecond);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern int SetTextColor(int nCol, int nRow, int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern int SetBackColor(int nCol, int nRow, int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern int SetHeadingDefaultTextColor(int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern int SetHeadingDefaultBackColor(int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern int SetGridDefaultTextColor(int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern int SetGridDefaultBackColor(int Color);
        
        /// <summary>
        /// Returns one BSTR for the given type and column range. SetDataStream takes a string back
        /// but orders its arguments as type, data, start column and end column.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDataStream(int nType, int nStartCol, int nEndCol);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(58)]
        public virtual extern int SetDataStream(int nType, [MarshalAs(UnmanagedType.BStr)] string szData, int nStartCol, int nEndCol);
        
        /// <summary>
        /// The data type is a short, like the alignment arguments, while SetColDefaultType takes an
        /// int for its type code.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern int SetColDefaultDataType(int nCol, short nType);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern int SetHeadingDefaultBorder(short nStyle);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61)]
        public virtual extern int GetNumberRows();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern int GetNumberCols();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern int SetColDefaultTextColor(int nCol, int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern int SetColDefaultBackColor(int nCol, int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65)]
        public virtual extern int Initialize();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(66)]
        public virtual extern int SetColDefaultText(int nCol, [MarshalAs(UnmanagedType.BStr)] string szText);
        
        /// <summary>
        /// The option string crosses as a BSTR and is passed through untouched; the int result is
        /// whatever the native method returns, since PreserveSig keeps it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(67)]
        public virtual extern int OpenFile([MarshalAs(UnmanagedType.BStr)] string szOption);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(68)]
        public virtual extern int SaveFile([MarshalAs(UnmanagedType.BStr)] string szOption);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(69)]
        public virtual extern int SetCurrentCellMode(int nMode);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(70)]
        public virtual extern int SetHighlightRow(int bSet, int bExtend);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(71)]
        public virtual extern int SetGridDefaultHTextColor(int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(72)]
        public virtual extern int SetGridDefaultHBackColor(int Color);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(73)]
        public virtual extern int GetCurrentCol();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(74)]
        public virtual extern int GetCurrentRow();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(75)]
        public virtual extern int MoveCurrentRow(int nFlag);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(76)]
        public virtual extern int PrintPreview([MarshalAs(UnmanagedType.BStr)] string szTitle);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(77)]
        public virtual extern int Print([MarshalAs(UnmanagedType.BStr)] string szTitle);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(78)]
        public virtual extern int SetLabelText(int nCol, int nRow, [MarshalAs(UnmanagedType.BStr)] string szText);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(79)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetLabelText(int nCol, int nRow);
        
        /// <summary>
        /// GetFilePathName and SetFilePathName are the last pair, at DispIds 80 and 81, and both
        /// move the path as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(80)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetFilePathName();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(81)]
        public virtual extern int SetFilePathName([MarshalAs(UnmanagedType.BStr)] string szFile);
    }
}
