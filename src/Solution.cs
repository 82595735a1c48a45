/*
 * Holds the rounded makespan and a start time for each task from index 0 to n + 1. It writes Cmax
 * first, then one line per task with index and start.
 */
using System.IO;

namespace IMCInputTransformer
{
	class Solution : ISolution
	{
		public Data data;
		public int Cmax;
		public int[] start;
		
		public Solution (Data data, int Cmax)
		{
			this.data = data;
			this.Cmax = Cmax;
			
			start = new int[data.n + 2];
		}
		
		public void save(string filename)
		{
			using (var sw = new StreamWriter(filename)) {
				sw.WriteLine (Cmax);
				
				for (int i = 0; i < start.Length; i++)
				{
					sw.WriteLine (i + "\t" + start[i]);
				}
			} 
		}
	}
}
