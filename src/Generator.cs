/*
 * configDummyTask gives a task criticality maxCrit, processor 1 and maxCrit zero durations.
 */
namespace IMCInputTransformer
{
	public abstract class Generator
	{
		public int maxCrit = 4;
		
		protected Generator ()
		{
		}
		
        public abstract void generate(Data data);

		public void configDummyTask(Task task)
		{
			task.criticality = maxCrit;
			task.processor = 1;
			task.p = new int[maxCrit];
			
			for (int j = 0; j < maxCrit; j++)
			{
				task.p[j] = 0;
			}
		}
	}
}
