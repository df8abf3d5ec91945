namespace Selvirio.UI
{
}
