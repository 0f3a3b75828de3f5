namespace AxIAGridBizLib {
    using System.Windows.Forms;
    using System.Drawing.Design;

    
    /// <summary>
    ///Represents the method that will handle the <see cref='_DIAGridBizEvents_OnPushButtonClickedEvent'/> event
    ///</summary>
    public delegate void _DIAGridBizEvents_OnPushButtonClickedEventHandler(object sender, _DIAGridBizEvents_OnPushButtonClickedEvent e);
}
