// Stand-in for the courier's web service (not the real one): entry point.
// Usage: dotnet run -- --urls http://127.0.0.1:5080 [--data path/to/data.json]
Backend.BackendApp.Create(args).Run();
