/// <summary>
/// The lines a dragon answers with when no keyword of Chat's fits.
/// </summary>
public static class PonyReplies
{
    public static readonly string[] RandomReplies =
    {
        "*Tilts its head curiously*",
        "*Puffs a small ring of smoke*",
        "Flaps its wings and listens.",
        "*Nuzzles your shoulder*"
    };

    public static readonly string[] PositiveReplies =
    {
        "*Nods happily*",
        "Roars a cheerful yes!",
        "*Wags its tail in agreement*"
    };

    public static readonly string[] NegativeReplies =
    {
        "*Shakes its head*",
        "Snorts a puff of smoke. That's a no.",
        "*Looks away doubtfully*"
    };
}
