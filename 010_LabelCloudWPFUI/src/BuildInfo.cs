/// <summary>
/// Compile-time constants naming the build number, source revision and release tag.
/// </summary>
internal class BuildInfo
{
	public const string BuildId = "223";
	public const string GitVer = "963bed1d";
	public const string GitTag = "2.8.45-stable";
}
