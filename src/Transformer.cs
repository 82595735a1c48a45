/*
 * For each instance, loads a .sch file, lets the generator add criticalities and durations, and
 * saves a .in file into the output directory. If solve is set, it then solves the instance and
 * saves a .sol file.
 */
using System;
using System.IO;
using System.Linq;

namespace IMCInputTransformer
{
	class Transformer
	{
		private Generator generator;
		private ILPSolver solver;

		public Transformer(Generator generator)
		{
			this.generator = generator;
			solver = new ILPSolver ();
		}
		
		public void TransformDirectory(String inDirPath, String outDirPath, bool solve)
		{
			// Keeps only base names. Full paths are rebuilt by plain concatenation, so both
			// directory arguments must end with a separator.
			string[] files = 
				(from path in Directory.GetFiles(inDirPath, "*.sch")
				 select Path.GetFileNameWithoutExtension(path)).ToArray();
			
			foreach (string filename in files)
			{
				Transform (inDirPath, outDirPath, filename, solve);
			}
		}

		public void Transform(String inDirPath, String outDirPath, String filename, bool solve)
		{
			Data data = new Data ();
			data.load (inDirPath + filename + ".sch");
			
			generator.generate (data);
			
			// create directory
	        if (!Directory.Exists (outDirPath))
				Directory.CreateDirectory(outDirPath);
			
			data.save (outDirPath + filename + ".in");
			
			if (solve)
			{
				Console.WriteLine ("");
				Console.WriteLine ("Solution: " + filename);
				ISolution sol = solver.Solve(data);
				
				sol.save (outDirPath + filename + ".sol");
			}
		}
	}
}
