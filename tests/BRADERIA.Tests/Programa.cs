using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using BRADERIA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program, started once for all tests as its users start it: from its own folder (a fresh
/// copy of the shipped files), with the balance stand-in on COM1 and the instrument stand-in,
/// its main window running on a thread of its own. Tests act on it through that thread.
/// </summary>
public static class Programa
{
    public static MainContainer Main;
    public static string Carpeta;
    static Exception Error;
    static Process balanza;

    // The test host is not the program: argv[0] is pointed at the program so that
    // Application.StartupPath is the program's folder, as when it is started.
    [DllImport("__Internal")]
    static extern int mono_runtime_set_main_args(int argc, string[] argv);

    static Programa()
    {
        // The regional settings of the machines the program is used on.
        CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("es-ES");
        Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
        string bin = AppDomain.CurrentDomain.BaseDirectory;
        Carpeta = Path.Combine(bin, "ensayo");
        if (Directory.Exists(Carpeta)) Directory.Delete(Carpeta, true);
        Directory.CreateDirectory(Path.Combine(Carpeta, "Config", "Aplicaciones"));
        Directory.CreateDirectory(Path.Combine(Carpeta, "Resultados"));
        foreach (string f in Directory.GetFiles(Path.Combine(bin, "Config", "Aplicaciones")))
            File.Copy(f, Path.Combine(Carpeta, "Config", "Aplicaciones", Path.GetFileName(f)));
        mono_runtime_set_main_args(1, new[] { Path.Combine(Carpeta, "BRADERIA.exe") });
        Environment.CurrentDirectory = Carpeta;

        ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(bin, "balanza"), "COM1 1.2345");
        psi.WorkingDirectory = Carpeta;
        psi.UseShellExecute = false;
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        balanza = Process.Start(psi);
        balanza.StandardOutput.ReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { if (!balanza.HasExited) balanza.Kill(); };

        // The thread must not touch this class while its initializer runs.
        ManualResetEvent listo = new ManualResetEvent(false);
        MainContainer m = null;
        Thread ui = new Thread(() =>
        {
            // An exception in the program's handlers fails the test that waits on it.
            Application.ThreadException += (s, e) => Error = e.Exception;
            m = new MainContainer();
            m.Shown += (s, e) => listo.Set();
            Application.Run(m);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        Assert.True(listo.WaitOne(60000), "the main window did not start");
        Main = m;
    }

    /// <summary>Puts a new weight on the balance stand-in's pan.</summary>
    public static void Pesar(double gramos)
    {
        balanza.StandardInput.WriteLine(gramos.ToString(CultureInfo.InvariantCulture));
        balanza.StandardInput.Flush();
    }

    public static void Ui(Action a) { if (Main.InvokeRequired) Main.Invoke(a); else a(); }
    public static T Ui<T>(Func<T> f) { return Main.InvokeRequired ? (T)Main.Invoke(f) : f(); }

    public static T Campo<T>(object o, string nombre)
    {
        return (T)o.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
    }

    public static object Llamar(object o, string metodo, params object[] args)
    {
        return o.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
    }

    /// <summary>Clicks a button of a window without waiting, since the click may open a message.</summary>
    public static void Clic(object ventana, string boton)
    {
        Button b = Campo<Button>(ventana, boton);
        Main.BeginInvoke((Action)(() => b.PerformClick()));
    }

    public static void Espera(Func<bool> condicion, int segundos, string que)
    {
        DateTime limite = DateTime.Now.AddSeconds(segundos);
        while (!Ui(condicion))
        {
            if (Error != null) { Exception e = Error; Error = null; throw new Exception("in the program", e); }
            if (DateTime.Now > limite) throw new TimeoutException(que);
            Thread.Sleep(100);
        }
    }

    /// <summary>Waits for a message box, closes it and returns its text.</summary>
    public static string Mensaje(int segundos = 10)
    {
        string texto = null;
        Espera(() =>
        {
            foreach (Form f in Application.OpenForms)
                if (f.GetType().Name == "MessageBoxForm")
                {
                    texto = Campo<string>(f, "msgbox_text");
                    f.Close();
                    return true;
                }
            return false;
        }, segundos, "no message");
        return texto;
    }

    public static void CerrarMensajes()
    {
        System.Threading.Thread.Sleep(500);
        Ui(() =>
        {
            foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                if (f.GetType().Name == "MessageBoxForm") f.Close();
        });
    }

    /// <summary>The window of type T that the menu opened, or null.</summary>
    public static T Ventana<T>() where T : Form
    {
        return Ui(() =>
        {
            foreach (Form f in Application.OpenForms)
                if (f is T && !f.IsDisposed) return (T)f;
            return null;
        });
    }

    public static childMenu Menu { get { return Ventana<childMenu>(); } }

    public static string Aplicacion { get { return Path.Combine(Carpeta, "Config", "Aplicaciones", "Carburo.xml"); } }
}
