/*
 * Holds the column, row and value passed to the multicaster's OnCheckBoxClicked, as public fields
 * that event handlers read.
 */
namespace AxIAGridBizLib
{
    public class _DIAGridBizEvents_OnCheckBoxClickedEvent
    {
        
        public int nCol;

        public int nRow;

        public int nValue;
        
        public _DIAGridBizEvents_OnCheckBoxClickedEvent(int nCol, int nRow, int nValue)
        {
            this.nCol = nCol;
            this.nRow = nRow;
            this.nValue = nValue;
        }
    }
}
