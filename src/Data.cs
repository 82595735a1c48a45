/*
 * Reads a text instance with n real tasks plus two extra tasks into a Task array, and writes it
 * back in another layout after a generator has set criticality and durations p. load must run
 * before any generator, and save needs p set on every task, because it loops over it.
 */
using System;
using System.IO;
using System.Text;

namespace IMCInputTransformer
{
	public class Data
	{
		public int n;
		public int m;
		public Task[] tasks;

		public Data ()
		{	
		}
		
		public void load(string filename)
		{
			string line;
			StreamReader srRead = new StreamReader(filename, Encoding.Default);
			char[] seperator = new char[] { '\t' };
			using (srRead)
			{	
				// read number of jobs, resources, max criticality
				line = srRead.ReadLine();
				string[] elements = line.Split(seperator);
				n = Convert.ToInt32(elements[0]);
				m = Convert.ToInt32(elements[1]);
				
				// Two slots beyond n, index 0 and index n + 1, which the generators treat as
				// zero-duration tasks.
				tasks = new Task[n + 2];
				
				// read precedence
				for (int i = 0; i < n + 2; i++)
				{
					Task task = new Task(i);
				    tasks[i] = task;
                    
					line = srRead.ReadLine();
					// Splits on runs of brackets and whitespace. Token 2 is the successor count,
					// followed by all successor ids and then all their values, so with count 2 the
					// ids sit at 3–4 and the values at 5–6.
					elements = System.Text.RegularExpressions.Regex.Split(line, @"[\[\]\s]+");
					int count = Convert.ToInt32(elements[2]);
					task.successors = new int[count];
					task.values = new int[count];
					for (int j = 0; j < count; j++)
					{
						task.successors[j] = Convert.ToInt32 (elements[3 + j]);
						task.values[j] = Convert.ToInt32 (elements[3 + count + j]);
					}
				}
				
				// read scheg
				for (int i = 0; i < n + 2; i++)
				{
					line = srRead.ReadLine();
					elements = line.Split(seperator);
					tasks[i].pOrig = Convert.ToInt32 (elements[2]);
					for (int j = 3; j < elements.Length; j++)
					{
						// The first nonzero column from index 3 sets processor to j - 2, so a
						// nonzero at index 4 gives processor 2. With no nonzero column, processor
						// keeps its default 0.
						if (Convert.ToInt32 (elements[j]) != 0)
						{
							tasks[i].processor = j - 2;
							break;
						}
					}
				}
			}
		}
		
		public void save(string filename)
		{
            using (var sw = new StreamWriter(filename))
            {
			    StringBuilder builder = new StringBuilder ();

			    builder.Append(n);
			    builder.Append("\t");
			    builder.Append(m);
			    builder.Append("\t");
			    builder.Append(MainClass.MAX_CRIT);
			    builder.AppendLine();
			
			    foreach (Task task in tasks)
			    {
				    builder.Append (task.id);
				    builder.Append ("\t");
				    builder.Append (task.successors.Length);
					
				    for (int i = 0; i < task.successors.Length; i++)
				    {
					    builder.Append ("\t");
					    builder.Append (task.successors[i]);
					    builder.Append ("\t");
					    builder.Append (task.values[i]);
				    }
				    builder.AppendLine();
			    }
			
			    foreach (Task task in tasks)
			    {
				    builder.Append (task.id);
				    builder.Append ("\t");
				    builder.Append (task.processor);
				    builder.Append ("\t");
				    builder.Append (task.criticality);
				    foreach (int val in task.p)
				    {
					    builder.Append ("\t");
					    builder.Append (val);
				    }
				    builder.AppendLine();
			    }

				sw.Write (builder.ToString()); 
			}
		}
	}
}
