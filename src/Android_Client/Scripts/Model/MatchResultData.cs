/// <summary>
/// Plain holder for one match result's type, rank, win count and two flags.
/// </summary>
public class MatchResultData
{
	public int type;
	public int rank;
	public int winNum;
	
	public bool isFinal;
	public bool isShort;
}
