// Starts the stand-in of the cloud service and the device: dotnet run --project stubs/Server -- PORT
new Server.CloudServer(int.Parse(args[0])).Run();
