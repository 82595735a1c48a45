/*
 * A task with its read duration pOrig, level durations p, processor, and successors with matching
 * lag values.
 */
namespace IMCInputTransformer
{
	public class Task
	{
		public int id;
		public int pOrig;
		public int[] p;
		public int processor;
		public int[] successors;
		public int[] values;
		public int criticality;

		public Task (int id)
		{
			this.id = id;
		}
	}
}
