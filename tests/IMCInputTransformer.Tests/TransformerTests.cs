/*
 * Tests that load a small sample schedule, run the Transformer with a ShortenGenerator or an
 * ElongateGenerator, and check the written .in instance and .sol schedule. Each test that writes
 * files works in fresh directories from TempDir, so runs never see each other's output.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace IMCInputTransformer.Tests
{
	public class TransformerTests
	{
		static readonly string Sample = Path.Combine (AppContext.BaseDirectory, "PSP1.sch");

		static string TempDir ()
		{
			// The trailing slash is needed because the tests build file paths by plain string
			// concatenation.
			string dir = Path.Combine (Path.GetTempPath (), Guid.NewGuid ().ToString ()) + "/";
			Directory.CreateDirectory (dir);
			return dir;
		}

		[Fact]
		public void ShortenTransformWritesInstanceAndOptimalSchedule ()
		{
			string inDir = TempDir (), outDir = TempDir ();
			File.Copy (Sample, inDir + "PSP1.sch");
			new Transformer (new ShortenGenerator (MainClass.MAX_CRIT)).TransformDirectory (inDir, outDir, true);

			Data orig = new Data ();
			orig.load (Sample);
			string[] lines = File.ReadAllLines (outDir + "PSP1.in");
			Assert.Equal ("5\t2\t6", lines[0]);
			int[][] rows = new int[7][];
			foreach (Task task in orig.tasks)
			{
				int i = task.id;
				string pairs = string.Concat (task.successors.Select ((s, j) => "\t" + s + "\t" + task.values[j]));
				Assert.Equal (i + "\t" + task.successors.Length + pairs, lines[1 + i]);

				int[] d = lines[8 + i].Split ('\t').Select (int.Parse).ToArray ();
				int crit = d[2];
				// Tasks 0 and 6 load with processor 0 but are written with processor 1.
				Assert.Equal (new[] { i, i == 0 || i == 6 ? 1 : task.processor }, d.Take (2));
				// A row with criticality 3 has 3 + 3 = 6 fields, so the field count pins the
				// number of levels.
				Assert.Equal (crit, d.Length - 3);
				// The original duration is the top level; lower levels never grow.
				Assert.Equal (task.pOrig, d[2 + crit]);
				for (int k = 3; k < 2 + crit; k++)
					Assert.True (d[k] <= d[k + 1]);
				rows[i] = d;
			}

			// The lags alone force task 6 to start at 9, and the original durations fit within 9.
			string[] sol = File.ReadAllLines (outDir + "PSP1.sol");
			// One makespan line followed by one line per task.
			Assert.Equal (8, sol.Length);
			int cmax = int.Parse (sol[0]);
			Assert.Equal (9, cmax);
			// The start time is the second tab-separated field, and the line order gives the task
			// id.
			int[] start = sol.Skip (1).Select (l => int.Parse (l.Split ('\t')[1])).ToArray ();
			foreach (Task task in orig.tasks)
			{
				for (int j = 0; j < task.successors.Length; j++)
					Assert.True (start[task.successors[j]] - start[task.id] >= task.values[j]);
				// Even at its lowest level, each task must finish by the makespan.
				Assert.True (start[task.id] + rows[task.id][3] <= cmax);
			}
			// Tasks on one processor do not overlap at the lower of their two levels.
			for (int i = 0; i < 7; i++)
				for (int j = i + 1; j < 7; j++)
				{
					// For criticalities 2 and 4 the index is 2 + 2 = 4, the second duration in
					// both rows.
					int level = 2 + Math.Min (rows[i][2], rows[j][2]);
					if (rows[i][1] == rows[j][1])
						Assert.True (start[j] >= start[i] + rows[i][level] || start[i] >= start[j] + rows[j][level]);
				}
		}

		[Fact]
		public void LoadReadsProcessorAndBracketedLags ()
		{
			Data data = new Data ();
			data.load (Sample);
			// The first non-zero resource column gives the processor, column 3 being processor 1.
			Assert.Equal (new[] { 0, 1, 1, 1, 2, 2, 0 }, data.tasks.Select (t => t.processor));
			Assert.Equal (new[] { 6, 1 }, data.tasks[3].successors);
			Assert.Equal (new[] { 4, -9 }, data.tasks[3].values);
		}

		[Fact]
		public void ContradictoryLagsGiveNoSolution ()
		{
			string inDir = TempDir (), outDir = TempDir ();
			// Task 2 must start at least 5 after task 1 and at most 3 after it.
			File.WriteAllText (inDir + "X.sch", ("2 1 0 0\n0 1 1 1 [0]\n1 1 1 2 [5]\n2 1 2 3 1 [0] [-3]\n3 1 0\n"
				+ "0 1 0 0\n1 1 2 1\n2 1 3 1\n3 1 0 0\n").Replace (' ', '\t'));
			new Transformer (new ShortenGenerator (MainClass.MAX_CRIT)).TransformDirectory (inDir, outDir, true);

			Assert.True (File.Exists (outDir + "X.in"));
			// The instance is still written when the lags admit no schedule.
			Assert.Equal (new[] { "No solution" }, File.ReadAllLines (outDir + "X.sol"));
		}

		[Fact]
		public void ElongateKeepsOriginalDurationAsLevelOne ()
		{
			Data data = new Data ();
			data.load (Sample);
			new ElongateGenerator ().generate (data);
			string file = TempDir () + "PSP1.in";
			data.save (file);

			Assert.Equal ("5\t2\t" + MainClass.MAX_CRIT, File.ReadLines (file).First ());
			foreach (Task task in data.tasks)
			{
				if (task.id == 0 || task.id == 6)
				{
					Assert.Equal (new[] { 1, 4 }, new[] { task.processor, task.criticality });
					// Both dummy tasks get four zero durations.
					Assert.Equal (new int[4], task.p);
					continue;
				}
				Assert.InRange (task.criticality, 1, 4);
				// There is one duration per level, and level one keeps the loaded duration.
				Assert.Equal (task.criticality, task.p.Length);
				Assert.Equal (task.pOrig, task.p[0]);
				for (int k = 1; k < task.p.Length; k++)
					Assert.True (task.p[k] >= task.p[k - 1]);
			}
		}

		[Fact]
		public void TransformWithoutSolvingWritesOnlyInstances ()
		{
			string inDir = TempDir (), outDir = TempDir () + "out/";
			File.Copy (Sample, inDir + "A.sch");
			File.Copy (Sample, inDir + "B.sch");
			File.WriteAllText (inDir + "notes.txt", "");
			new Transformer (new ShortenGenerator (MainClass.MAX_CRIT)).TransformDirectory (inDir, outDir, false);

			// The .txt file is skipped and no .sol files appear when solving is off. The names are
			// sorted because GetFiles gives no fixed order.
			Assert.Equal (new[] { "A.in", "B.in" }, Directory.GetFiles (outDir).Select (Path.GetFileName).OrderBy (f => f));
		}
	}
}
