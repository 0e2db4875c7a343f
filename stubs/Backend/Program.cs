// Stand-in for the SyriRex backend server: starts it, e.g. with --urls http://127.0.0.1:5080.
Backend.BackendApp.Create(args).Run();
