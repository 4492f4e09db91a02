/// <summary>
/// Login progress: creating a user, logging in locally, local user created.
/// </summary>
public enum LoginState
{
    None,
    CreateUser,
    LoginLocal,
    CreateLocalUserDone
}
