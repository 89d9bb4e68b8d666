// Stand-in for the Facebook SDK (Facebook.Unity): the game imports the namespace and calls nothing from it.
namespace Facebook.Unity
{
	public static class FB
	{
	}
}
