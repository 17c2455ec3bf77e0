/*
 * Token field callbacks, plus the styles for token clicks and deletion.
 */
namespace Taldabex.Controls
{
    /// <summary>
    /// Contravariant in T, so an ITokenListener&lt;object&gt; can be used where an
    /// ITokenListener&lt;string&gt; is expected.
    /// </summary>
    public interface ITokenListener<in T> where T : class
    {
        void OnTokenAdded(T token);
        void OnTokenRemoved(T token);
    }

    public enum TokenClickStyle
    {
        None,
        Delete,
        Select,
        SelectDeselect,
        Toast
    }

    public enum TokenDeleteStyle
    {
        _Parent,
        Clear,
        PartialCompletion,
        ToString
    }
}
