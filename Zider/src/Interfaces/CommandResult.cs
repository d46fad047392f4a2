/*
 * Two outcomes a command reports: Handled or Continue.
 */
namespace Zider.Interfaces
{
    public enum CommandResult
    {
        Handled,
        Continue
    }
}
