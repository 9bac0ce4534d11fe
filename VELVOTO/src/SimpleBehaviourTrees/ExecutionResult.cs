/*
 * Carries a node's outcome as either a bool or an int. Kind records which constructor ran, and the
 * other field keeps its default.
 */
namespace SimpleBehaviourTrees {
public class ExecutionResult {

	public KIND_OF_RESULT Kind ;
	public bool BooleanResult;
	public int IntegerResult;
	
	public ExecutionResult (bool booleanResult)
	{
		Kind = KIND_OF_RESULT.BOOLEAN;
		BooleanResult = booleanResult;
	}

	public ExecutionResult (int integerResult)
	{
		Kind = KIND_OF_RESULT.INTEGER;
		IntegerResult = integerResult;
	}
	
	public enum KIND_OF_RESULT
	{
		BOOLEAN=0,
		INTEGER=1,
	}
}

}
