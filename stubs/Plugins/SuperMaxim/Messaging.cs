// Stand-in for the messaging plug-in, which cannot be had here: two scripts import its namespace
// and call nothing in it.
namespace SuperMaxim.Messaging
{
}
