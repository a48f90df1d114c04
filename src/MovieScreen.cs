/// <summary>
/// Empty subclass of UIController that adds no members of its own.
/// </summary>
public class MovieScreen : UIController
{
}
