public static class PrisonScene
{
	public static void Build()
	{
	}
}
