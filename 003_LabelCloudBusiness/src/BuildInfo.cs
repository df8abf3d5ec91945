/// <summary>
/// Exposes three compile-time string constants that identify this build and its release tag.
/// </summary>
internal class BuildInfo
{
    public const string BuildId = "223";
    public const string GitVer = "963bed1d";
    public const string GitTag = "2.8.45-stable";
}
