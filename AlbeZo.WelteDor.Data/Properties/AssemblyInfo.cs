// log4net reads its settings (the DAOs' error log) from the program's App.config.
[assembly: log4net.Config.XmlConfigurator(Watch = false)]
