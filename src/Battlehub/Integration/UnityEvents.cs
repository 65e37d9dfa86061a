/*
 * Declares a callback type that takes one IntegrationArgs and returns nothing.
 */
namespace Battlehub.Integration
{
    public delegate void IntegrationHandler(IntegrationArgs args);
}
