/*
 * Holds the column and row passed to the multicaster's OnPushButtonClicked, as fields handlers
 * read.
 */
namespace AxIAGridBizLib
{
    public class _DIAGridBizEvents_OnPushButtonClickedEvent
    {
        
        public int nCol;

        public int nRow;
        
        public _DIAGridBizEvents_OnPushButtonClickedEvent(int nCol, int nRow)
        {
            this.nCol = nCol;
            this.nRow = nRow;
        }
    }
}
