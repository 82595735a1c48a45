/*
 * Gives each real task a random criticality from 1 to maxCrit and builds rising durations from the
 * read one. Each level is the previous one times a random factor in [1, 2), truncated to int.
 */
using System;

namespace IMCInputTransformer
{
	public class ElongateGenerator : Generator
	{
		public const double maxpMult = 2;
		
		public ElongateGenerator ()
		{
		}
		
		public override void generate(Data data)
		{
			Random random = new Random ();
			
			configDummyTask (data.tasks[0]);
			configDummyTask (data.tasks[data.n + 1]);
			
			for (int i = 1; i <= data.n; i++)
			{
				Task task = data.tasks[i];
				
				int crit = random.Next(1, maxCrit + 1);
				task.criticality = crit;
				
				task.p = new int[crit];
				task.p[0] = task.pOrig;
				
				for (int j = 1; j < crit; j++)
				{
					double mult = random.NextDouble() * 1 + 1;
					task.p[j] = (int) (task.p[j - 1] * mult);
				}
			}
		}
	}
}
