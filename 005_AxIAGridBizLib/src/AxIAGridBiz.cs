/*
 * Hosts the ActiveX grid in Windows Forms and passes calls and events between the form and the
 * control. AxHost first calls AttachInterfaces, which stores the control's dispatch interface in
 * ocx. It then calls CreateSink, which connects an AxIAGridBizEventMulticaster to the control's
 * event interface. The multicaster calls the RaiseOn methods, and these raise this class's events.
 * DetachSink later disconnects that connection.
 */
namespace AxIAGridBizLib
{
    using System.Windows.Forms;

    /// <summary>
    /// Windows Forms wrapper (AxHost) of the IAGridBiz ActiveX grid control.
    /// </summary>
    [AxHost.Clsid("{a4793883-7733-4e26-9868-2b01505e4072}")]
    public class AxIAGridBiz : AxHost
    {
        /// <summary>
        /// Stays null until AttachInterfaces succeeds; every wrapper method checks it before
        /// calling the control.
        /// </summary>
        private IAGridBizLib._DIAGridBiz ocx;

        private AxIAGridBizEventMulticaster eventMulticaster;

        /// <summary>
        /// Keeps the connection made in CreateSink so DetachSink can disconnect it.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;

        public AxIAGridBiz() :
                base("a4793883-7733-4e26-9868-2b01505e4072")
        {
        }

        public event _DIAGridBizEvents_OnCheckBoxClickedEventHandler OnCheckBoxClicked;

        public event _DIAGridBizEvents_OnPushButtonClickedEventHandler OnPushButtonClicked;

        public virtual int OpenFile(string szOption)
        {
            // A call made before the control exists throws InvalidActiveXStateException instead of
            // a NullReferenceException.
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("OpenFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.OpenFile(szOption);
        }

        public virtual string GetFilePathName()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetFilePathName", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetFilePathName();
        }

        public virtual int GetNumberRows()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetNumberRows", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetNumberRows();
        }

        public virtual int GetNumberCols()
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetNumberCols", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetNumberCols();
        }

        /// <summary>
        /// The column comes first, then the row, and both are passed to the control unchanged.
        /// </summary>
        public virtual string GetText(int nCol, int nRow)
        {
            if ((this.ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("GetText", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetText(nCol, nRow);
        }

        protected override void CreateSink()
        {
            // Exceptions are swallowed. If connecting fails, cookie stays null and no events
            // arrive, and DetachSink's later failure on it is caught as well.
            try
            {
                this.eventMulticaster = new AxIAGridBizEventMulticaster(this);
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(IAGridBizLib._DIAGridBizEvents));
            }
            catch (System.Exception)
            {
            }
        }

        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }

        protected override void AttachInterfaces()
        {
            try
            {
                // If the control does not expose _DIAGridBiz, the cast fails inside the try and
                // ocx stays null.
                this.ocx = ((IAGridBizLib._DIAGridBiz)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }

        internal void RaiseOnOnCheckBoxClicked(object sender, _DIAGridBizEvents_OnCheckBoxClickedEvent e)
        {
            // Raises the event only when a handler is attached, passing the control's sender and
            // args through.
            if ((this.OnCheckBoxClicked != null))
            {
                this.OnCheckBoxClicked(sender, e);
            }
        }

        internal void RaiseOnOnPushButtonClicked(object sender, _DIAGridBizEvents_OnPushButtonClickedEvent e)
        {
            if ((this.OnPushButtonClicked != null))
            {
                this.OnPushButtonClicked(sender, e);
            }
        }
    }
}
