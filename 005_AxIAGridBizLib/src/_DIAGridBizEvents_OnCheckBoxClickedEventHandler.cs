namespace AxIAGridBizLib {
    using System.Windows.Forms;
    using System.Drawing.Design;

    
    /// <summary>
    ///Represents the method that will handle the <see cref='_DIAGridBizEvents_OnCheckBoxClickedEvent'/> event
    ///</summary>
    public delegate void _DIAGridBizEvents_OnCheckBoxClickedEventHandler(object sender, _DIAGridBizEvents_OnCheckBoxClickedEvent e);
}
