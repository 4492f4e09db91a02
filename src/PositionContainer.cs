/// <summary>
/// Integer x and y map coordinates; the parameterless constructor leaves both at zero.
/// </summary>
public class PositionContainer
{
    public PositionContainer()
    {}

    public PositionContainer(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public int x;
    public int y;
}
