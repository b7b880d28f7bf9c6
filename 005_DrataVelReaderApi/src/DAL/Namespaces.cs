// Namespaces that DataStructure.cs, GContext.cs, GServer.cs, InventoryClientManager.cs and
// TcpServer.cs import and take nothing from; no type of this library lives in them.
namespace DrataVel.Reader.Api.TcpReader { }
namespace DrataVel.Reader.Api.Trans { }
namespace DrataVel.Reader.Api.APDU { }
