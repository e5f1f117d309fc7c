using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static string Play(int exit, int num0, string command)
    {
        IhenControler.exit = exit;
        IhenControler.num0 = num0;
        return Program.Command(command);
    }

    [Fact]
    public void TitleClickLoadsGameWithCounterAtZero()
    {
        Program.Load("TitleScenes");
        Assert.Equal("TitleScenes", Play(5, 1, "wait"));
        Assert.Equal(0, IhenControler.exit);
        Program.Command("click");
        Assert.Contains("sign 0 ", Program.Command("wait"));
    }
}
