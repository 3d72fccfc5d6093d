/*
 * A parameterless action used for button, dialog and countdown callbacks.
 */
namespace LorroMex.Helper
{
    public delegate void Callback();
}
