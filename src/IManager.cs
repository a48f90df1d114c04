public interface IManager
{
    bool Init();
}
