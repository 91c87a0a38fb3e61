/*
 * Assert sets a failure flag, and GetResult reports that flag under the subclass's type name and
 * clears it for the next run.
 */
namespace Braravex.Testing
{
	public abstract class Test
	{
		protected bool failure;

		public abstract TestResult Run();

		protected void Assert( bool statement )
		{
			if ( !statement )
			{
				this.failure = true;
			}
		}

		protected TestResult GetResult( string message = null )
		{
			TestResult result = new TestResult( this.GetType().ToString(), !this.failure, message );
			this.failure = false;
			return result;
		}
	}
}
