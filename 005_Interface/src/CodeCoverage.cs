using System.Diagnostics.CodeAnalysis;

[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "class", Target = "Interface.FW.Domain.ContainerBuilderFW.#Build()", Justification="Reviewed")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.Resources.#mivolin", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.Resources.#mivolin", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.FileWatcher.#.cctor()", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.FileWatcher.#Main()", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.FileWatcher.#DisplaySystemTrayIcon()", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.FileWatcher.#Main()", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.ContainerBuilderFW.#Build()", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "namespace", Target = "Interface.FW.SystemTray", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "namespace", Target = "Interface.FW.SystemTray", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.FileWatcher.#Main()", Justification="Reviewed Code")]
[assembly: SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Scope = "member", Target = "Interface.FW.SystemTray.Resources.#mivolin", Justification="Reviewed Code")]
