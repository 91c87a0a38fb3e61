/*
 * ExampleTest checks integer addition with three asserts and reports a single pass or fail result
 * through the Test base class.
 */
using UnityEngine;

namespace Braravex.Testing
{
	public class ExampleClass
	{
		public int Add( int a, int b )
		{
			return a + b;
		}
	}

	public class ExampleTest : Test
	{
		public override TestResult Run ()
		{
			ExampleClass example = new ExampleClass ();

			this.Assert( example.Add( 5, 5 ) == 10 );
			this.Assert( example.Add( 5, -5 ) == 0 );
			this.Assert( example.Add( -5, -5 ) == -10 );

			return this.GetResult();
		}
	}
}
