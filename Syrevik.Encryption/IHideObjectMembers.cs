using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Syrevik.Encryption
{
    /// <summary>
    /// Hides all inherited members.
    /// <para>Used to remove noise from intellisense</para>
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IHideObjectMembers
    {
        /// <summary>
        ///     Gets the <see cref="T:System.Type" /> of the current instance.
        /// </summary>
        /// <returns>
        ///     The exact runtime type of the current instance.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This is by design.")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType", Justification = "This is by design.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        System.Type GetType();
    }
}
