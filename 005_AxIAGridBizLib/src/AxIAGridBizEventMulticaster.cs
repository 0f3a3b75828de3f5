namespace AxIAGridBizLib
{
    using System.Drawing.Design;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    
    
    /// <summary>
    ///Event multicaster.  This is the Event Multicast Class that caputures incoming events and 
    ///passes them to this object
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxIAGridBizEventMulticaster : IAGridBizLib._DIAGridBizEvents
    {
        
        /// <summary>
        /// Events are raised through this wrapper, so form handlers receive it as sender rather
        /// than this multicaster.
        /// </summary>
        private AxIAGridBiz parent;
        
        /// <summary>
        ///Construct a new instance of this class.
        /// </summary>
        /// <param name="parent">A reference to the Control container which owns this multicaster</param>
        public AxIAGridBizEventMulticaster(AxIAGridBiz parent)
        {
            this.parent = parent;
        }
        
         /// <summary>
         ///OnCheckBoxClicked (from _DIAGridBizEvents)
         ///</summary>
        public virtual void OnCheckBoxClicked(int nCol, int nRow, int nValue)
        {
            // Arguments are copied into a new object for each notification, so a handler keeps its
            // own values.
            _DIAGridBizEvents_OnCheckBoxClickedEvent e = new _DIAGridBizEvents_OnCheckBoxClickedEvent(nCol, nRow, nValue);
            // The wrapper passes itself as sender, so handlers attached to the form control see
            // that control as the source.
            this.parent.RaiseOnOnCheckBoxClicked(this.parent, e);
        }
        
        /// <summary>
        ///OnPushButtonClicked (from _DIAGridBizEvents)
        ///</summary>
        public virtual void OnPushButtonClicked(int nCol, int nRow)
        {
            // Same pattern as the checkbox path, carrying only the column and row of the clicked
            // button.
            _DIAGridBizEvents_OnPushButtonClickedEvent e = new _DIAGridBizEvents_OnPushButtonClickedEvent(nCol, nRow);
            this.parent.RaiseOnOnPushButtonClicked(this.parent, e);
        }
    }
}
