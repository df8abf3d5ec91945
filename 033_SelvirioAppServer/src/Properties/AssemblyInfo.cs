// log4net reads its settings from the program's configuration file (Selvirio.AppServer.exe.config);
// ApplicationRun.Start's LogManager.GetCurrentLoggers() brings the repository up with them.
[assembly: log4net.Config.XmlConfigurator]
