/// <summary>
/// Who is speaking
/// </summary>
public enum ESpeaker {
    Self,
    Player,
    /// <summary>
    /// None marks a line with no speaker.
    /// </summary>
    None
}
