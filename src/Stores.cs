// The namespace that DraterexCore.cs imports for the store part. No type of it is used.
namespace Stores
{
}
