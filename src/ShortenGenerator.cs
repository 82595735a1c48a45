/*
 * The read duration becomes the highest level. Each lower level is the next higher one times a
 * random factor in [0.5, 1), truncated, so 10 at the top may become 7 and then 4.
 */
using System;


namespace IMCInputTransformer
{
	class ShortenGenerator : Generator
	{
		public const double maxPMult = 2;
		
		public ShortenGenerator (int maxCrit)
		{
			this.maxCrit = maxCrit;
		}
		
		public override void generate (Data data)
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
				task.p[crit - 1] = task.pOrig;
				
				for (int j = crit - 2; j >= 0; j--)
				{
					double mult = 0.5 + random.NextDouble() * (maxPMult - 1) / 2;
					task.p[j] = (int) (task.p[j + 1] * mult);
				}
			}
		}
	}
}
