/*
 * Stands for a failed solve, and its file holds only "No solution".
 */
using System;
using System.IO;

namespace IMCInputTransformer
{
	class NullSolution : ISolution
	{
		public void save(String filename)
		{
			using (var sw = new StreamWriter(filename)) {
				sw.WriteLine("No solution");
			} 
		}
	}
}
