// Stand-in for the rate-the-app prompt: asks nothing and calls back at once.
public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();
    public static RatemeLevelHandler GetInstance() { return instance; }
    public void CompleteLevel(string level, System.Action callback) { callback(); }
}
