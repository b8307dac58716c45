/// <summary>
/// A rank index and the number of people on Mars that rank needs.
/// </summary>
public class Rank
{
    public int Index;
    public int PeopleOnMars;
}
