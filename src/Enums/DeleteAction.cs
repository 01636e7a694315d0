/*
 * A single delete action, pressCancellation, which is therefore also the default value.
 */
namespace QuaroTro.Enums
{
    public enum DeleteAction
    {
        pressCancellation
    }
}
