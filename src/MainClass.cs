/*
 * Transforms every .sch instance in one fixed directory into another, using a ShortenGenerator
 * with six criticality levels and solving each instance.
 */
namespace IMCInputTransformer
{
	class MainClass
	{
		public const int MAX_CRIT = 6;
		
		public static void Main (string[] args)
		{
			Generator generator = new ShortenGenerator(MAX_CRIT);
			
			string pspVariant = "PSP1";
			int instanceNumber = 29;
			string psplibpath = "C://Users/user/ProGenMax/TCE" + instanceNumber + "/";
			int instanceNumber2 = instanceNumber + 1;
			string mclibpath = "C://Users/user/Workspace/MCTests/MCE" + instanceNumber2 + "/";
			
			Transformer transformer = new Transformer(generator);
			transformer.TransformDirectory (psplibpath, mclibpath, true);
		}
	}
}
