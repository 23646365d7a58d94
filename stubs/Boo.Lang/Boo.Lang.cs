// Stand-in for the Boo.Lang library that some scripts import: it only declares the namespace, as
// nothing in it is used.
namespace Boo.Lang { }
