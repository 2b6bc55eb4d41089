/// <summary>
/// Who is speaking
/// </summary>
public enum ESpeaker {
    /// <summary>
    /// None marks a line with no speaker.
    /// </summary>
    Self,
    Player,
    None
}
