/*
 * Builds a CPLEX mixed-integer model that picks start times minimizing the makespan Cmax. It adds
 * precedence lag constraints, and for each pair of tasks on the same processor a binary order
 * choice that uses ub as its big constant.
 */
using System;
using ILOG.Concert;
using ILOG.CPLEX;


namespace IMCInputTransformer
{
	class ILPSolver
	{
		public ILPSolver ()
		{
		}

		public ISolution Solve(Data data)
		{
			// One model per call; it is ended before Solve returns.
			Cplex cplex = new Cplex ();
			
			int numRealTasks = data.n;
			int numTasks = numRealTasks + 2;
			
			int ub = UpperBound (data);
			
			INumVar[] s = cplex.NumVarArray (numTasks, 0.0, Double.MaxValue);
			INumVar[][] y = new INumVar[numTasks][];
			INumVar Cmax = cplex.NumVar (0.0, ub);
			
			for (int i = 0; i < numTasks; i++)
			{
				// Triangular layout: y[i][j - i] is the order variable for the pair i < j, so row
				// i has numTasks - i entries.
				y[i] = cplex.BoolVarArray (numTasks - i);
			}
			
			foreach (Task task in data.tasks)
			{
				for (int i = 0; i < task.successors.Length; i++)
				{
					INumExpr expr = cplex.Sum(s[task.successors[i]], cplex.Negative(s[task.id]));
					cplex.AddGe(expr, task.values[i]);
				}
			}
			
			for (int i = 0; i < numTasks; i++)
			{
				for (int j = i + 1; j < numTasks; j++)
				{
					Task task1 = data.tasks[i];
					Task task2 = data.tasks[j];
					
					if (task1.processor == task2.processor)
					{
						int criticality = Math.Min(task1.criticality, task2.criticality);
						
						// With y = 1 this gives s_j >= s_i + task1's duration, and with y = 0 the
						// ub term relaxes it. Durations are read at the lower of the two
						// criticalities, so levels 2 and 4 read index 1.
						INumExpr expr1 = cplex.Sum(s[j], cplex.Negative(s[i]), cplex.Prod(y[i][j - i], -ub));
						cplex.AddGe(expr1, task1.p[criticality - 1] - ub);
						
						// With y = 0 this gives s_i >= s_j + task2's duration, so each y value
						// enforces one of the two orders.
						INumExpr expr2 = cplex.Sum(s[i], cplex.Negative(s[j]), cplex.Prod(y[i][j - i], ub));
						cplex.AddGe(expr2, task2.p[criticality - 1]);
					}
				}
			}
			
			for (int i = 0; i < numTasks; i++)
			{
				INumExpr expr = cplex.Sum(s[i], cplex.Negative(Cmax));
				// Each task must end by Cmax, using its first-level duration p[0].
				cplex.AddLe(expr, -data.tasks[i].p[0]);
			}
			
			// objective: minimize makespan
			cplex.AddMinimize(Cmax);
			
			if (cplex.Solve())
			{
				Console.WriteLine("Solution status = " + cplex.GetStatus());
				Console.WriteLine(" - Solution: ");
				
				// Adds 0.5 before the int cast to round the float result, so 41.9999 becomes 42.
				int cmaxVal = (int) (cplex.ObjValue + 0.5);
				Console.WriteLine("   Cost = " + cmaxVal);
				
				Solution solution = new Solution(data, cmaxVal);
				for (int i = 0; i < numTasks; i++)
				{
					int val = (int) (cplex.GetValue(s[i]) + 0.5);
					solution.start[i] = val;
					
					Console.WriteLine(val + " ");
				}
				
				cplex.End ();
				return solution;
			}
			else
			{
				cplex.End ();
				return new NullSolution();
			}
		}

		public int UpperBound (Data data)
		{
			int tcmax = TCMaxValue (data);
			int ub = 0;
			
			foreach (Task task in data.tasks)
			{
				// For each task, adds the larger of its duration at its own criticality and the
				// largest precedence value.
				ub += Math.Max(task.p[task.criticality - 1], tcmax);
			}
			
			return ub;
		}

		public int TCMaxValue(Data data)
		{
			int max = Int32.MinValue;
			
			foreach (Task task in data.tasks)
			{
				foreach (int val in task.values)
				{
					if (val > max) 
						max = val;
				}
			}
			
			return max;
		}
	}
}
