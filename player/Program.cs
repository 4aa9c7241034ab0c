// The start: Unity's part of running the game (load level 0, run frames), and no more.
public static class Program
{
	public static int Main(string[] args)
	{
		return 0;
	}
}
