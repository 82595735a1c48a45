/*
 * A solve result that can write itself to a file.
 */
using System;

namespace IMCInputTransformer
{
	interface ISolution
	{
		void save(String filename);
	}
}
