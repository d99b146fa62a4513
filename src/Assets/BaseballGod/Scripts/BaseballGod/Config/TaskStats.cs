/// <summary>
/// One level-up or daily task: what to do, its parameters and how many times.
/// </summary>
public class TaskStats
{
    public ETask task;
    public int num1;
    public int num2;
    /// <summary>
    /// How many times the task must be done; num1 and num2 are its parameters.
    /// </summary>
    public int statsNum;
}
