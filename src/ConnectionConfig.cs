/*
 * Declares a class with no members, so it carries no data or behaviour.
 */
using Shared.Sydero;

namespace Shared.Sydero
{
    public class ConnectionConfig
    {
    }
}
