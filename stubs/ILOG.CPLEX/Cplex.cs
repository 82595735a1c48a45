// Stand-in for IBM's ILOG CPLEX .NET library (ILOG.Concert and ILOG.CPLEX), which cannot be had here.
// It holds only the members that src/ILPSolver.cs calls and hands the model on to the
// mixed-integer solver of Google.OrTools (SCIP).
using System;
using Google.OrTools.LinearSolver;

namespace ILOG.Concert
{
	public interface INumExpr
	{
	}

	public interface INumVar : INumExpr
	{
	}
}

namespace ILOG.CPLEX
{
	using ILOG.Concert;

	class NumExpr : INumExpr
	{
		public readonly LinearExpr expr;

		public NumExpr (LinearExpr expr)
		{
			this.expr = expr;
		}
	}

	class NumVar : NumExpr, INumVar
	{
		public readonly Variable var;

		public NumVar (Variable var) : base (var * 1.0)
		{
			this.var = var;
		}
	}

	public class Cplex
	{
		private Solver solver = Solver.CreateSolver ("SCIP");
		private Solver.ResultStatus status = Solver.ResultStatus.NOT_SOLVED;

		private static LinearExpr Of (INumExpr e)
		{
			return ((NumExpr) e).expr;
		}

		public INumVar NumVar (double lb, double ub)
		{
			// Double.MaxValue stands for no upper bound.
			return new NumVar (solver.MakeNumVar (lb, ub == Double.MaxValue ? Double.PositiveInfinity : ub, ""));
		}

		public INumVar[] NumVarArray (int n, double lb, double ub)
		{
			INumVar[] vars = new INumVar[n];
			for (int i = 0; i < n; i++)
				vars[i] = NumVar (lb, ub);
			return vars;
		}

		public INumVar[] BoolVarArray (int n)
		{
			INumVar[] vars = new INumVar[n];
			for (int i = 0; i < n; i++)
				vars[i] = new NumVar (solver.MakeBoolVar (""));
			return vars;
		}

		public INumExpr Sum (INumExpr a, INumExpr b)
		{
			return new NumExpr (Of (a) + Of (b));
		}

		public INumExpr Sum (INumExpr a, INumExpr b, INumExpr c)
		{
			return new NumExpr (Of (a) + Of (b) + Of (c));
		}

		public INumExpr Negative (INumExpr a)
		{
			return new NumExpr (-Of (a));
		}

		public INumExpr Prod (INumExpr a, double v)
		{
			return new NumExpr (Of (a) * v);
		}

		public void AddGe (INumExpr e, double v)
		{
			solver.Add (Of (e) >= v);
		}

		public void AddLe (INumExpr e, double v)
		{
			solver.Add (Of (e) <= v);
		}

		public void AddMinimize (INumExpr e)
		{
			solver.Minimize (Of (e));
		}

		/// <summary>
		/// True when a feasible or optimal solution was found.
		/// </summary>
		public bool Solve ()
		{
			status = solver.Solve ();
			return status == Solver.ResultStatus.OPTIMAL || status == Solver.ResultStatus.FEASIBLE;
		}

		public Solver.ResultStatus GetStatus ()
		{
			return status;
		}

		public double ObjValue
		{
			get { return solver.Objective ().Value (); }
		}

		public double GetValue (INumVar v)
		{
			return ((NumVar) v).var.SolutionValue ();
		}

		/// <summary>
		/// Releases the native model; the object is not used after this.
		/// </summary>
		public void End ()
		{
			solver.Dispose ();
		}
	}
}
