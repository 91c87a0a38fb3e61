/// <summary>
/// Holds one test outcome that cannot change after construction: the test's name, whether it
/// passed, and an optional message that TestController logs when it is non-null.
/// </summary>
public class TestResult
{
	private readonly bool wasSuccessful;
	private readonly string name;
	private readonly string result;
	
	public TestResult(string name, bool wasSuccessful, string result)
	{
		this.name = name;
		this.wasSuccessful = wasSuccessful;
		this.result = result;
	}
	
	public bool WasSuccessful { get{ return this.wasSuccessful; } }
	public string Result { get{ return this.result; } }
	public string Name { get{ return name; } }
}
