/*
 * Declares the callback type, taking no arguments, that is used when an effect finishes.
 */
namespace D2
{
    public delegate void OnEffectFinished();
}
