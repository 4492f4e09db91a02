/// <summary>
/// Compile-time constants: patch-info and notice CSV download locations, plus a version number.
/// </summary>
public class NetworkConstant
{
    public const string PatchURL = "https://files.example/download/ServerInfo.csv";
    public const string NotiURL = "https://files.example/download/Notice.csv";

    public const int Version = 1;
}
