namespace RalvoLio.X509
{
}

namespace RalvoLio.Exceptions
{
}
