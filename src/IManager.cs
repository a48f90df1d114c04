/// <summary>
/// The default GetString forwards to the static TextSource, so calling it before TextSource is
/// assigned throws a null reference error.
/// </summary>
public interface IManager
{
    bool Init();
    /// <summary>
    /// A text by id, from the manager that holds the texts (DataManager sets itself as TextSource).
    /// </summary>
    string GetString(int id) { return TextSource.GetString(id); }
    static IManager TextSource;
}
