/*
 * Stand-in for Battlehub's IntegrationArgs, the argument type that the delegate in
 * src/Battlehub/Integration names. Nothing calls that delegate.
 */
namespace Battlehub.Integration
{
    public class IntegrationArgs
    {
    }
}
