/*
 * Assert sets a failure flag that nothing resets, and GetResult reports that flag under the
 * subclass's type name.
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
			return new TestResult( this.GetType().ToString(), !this.failure, message );
		}
	}
}
