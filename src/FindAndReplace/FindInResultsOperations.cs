/*
 * Filters and gathers table nodes: each class is run per node through Execute and fills a list
 * that the caller reads afterwards. FindInResultsOperation queues level-2 nodes for deletion when
 * their location value falls outside the search's location flags or their text lacks the mask
 * string. ScanCheckOperation records keys of nodes whose checked state matches the one given.
 */
using System;
using System.Collections;
using Microsoft.Office.Interop.Excel;
using AddinExpress.AddIns.AdxControls;



namespace AddinExpress.AddIns.FindAndReplace
{
	[System.Runtime.InteropServices.ComVisible( false )]
	public class FindInResultsOperation : TableOperation
	{
		private Logic FindLogic = null;
		public ArrayList NodesToDelete = new ArrayList();

		public FindInResultsOperation(Logic logic)
			: base()
		{
			FindLogic = logic;
		}

		public override void Execute( TableNode node )
		{
			if (node.Level == 2)
			{
				FindLocation FL = (FindLocation)node.GetValue(1);
				// The test holds only when every bit of FL is also set in FindLoc, e.g. FL 2 with
				// FindLoc 3 passes.
				if ((FindLogic.FindLoc & FL) == FL)
				{
					if (FindLogic.MatchCase)
					{
						if (node.GetValue(2).ToString().IndexOf(FindLogic.MaskString) == -1) 
						{
							NodesToDelete.Add(node);
						}
					}
					else 
					{
						if (node.GetValue(2).ToString().ToUpper().IndexOf(FindLogic.MaskString.ToUpper()) == -1) 
						{
							NodesToDelete.Add(node);
						}
					}
				}
				else 
				{
					NodesToDelete.Add(node);
				}
			}
		}
	}

    [System.Runtime.InteropServices.ComVisible( false )]
    public class ScanCheckOperation : TableOperation
    {
        private bool CheckState;
        internal ArrayList chList;

        public ScanCheckOperation(bool AScanChecked)
            : base()
        {
            CheckState = AScanChecked;
            chList = new ArrayList();
        }

        public override void Execute(TableNode node)
        {
            if (node.Checked == CheckState)
            {
                if (node.Level == 1)
                {
                    // Level-1 keys join the parent's and node's first values with no separator.
                    chList.Add((node.ParentNode.GetValue(0).ToString() + node.GetValue(0).ToString()));
                }
                else
                {
                    chList.Add(node.GetValue(0).ToString());
                }
            }
        }
    }
}
