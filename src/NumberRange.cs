/// <summary>
/// A whole-number range for Randomizer, both ends included.
/// </summary>
[System.Serializable]
public class NumberRange{
	public int min;
	public int max;
}
