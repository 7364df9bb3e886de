/*
 * Lets the user look at and drive one Windows service, named in the text box, through
 * ServiceController. Setting ServiceName or pressing Refresh reads the service status and enables
 * Start only when it is stopped and Stop only when it is running; any failure to reach the service
 * disables both buttons and explains why. Start and Stop send the command, wait up to 30 seconds
 * for the target state, report errors through UserMessage and refresh the display afterwards.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;

namespace SelbeTro.Common.UI.Win.Forms
{
    /// <summary>
    /// Shows the state of a Windows service and starts or stops it; where the machine has no
    /// service manager, says so.
    /// </summary>
    public class WindowsServiceOperateForm : Form
    {
        private readonly TextBox _name = new TextBox();
        private readonly Label _state = new Label { AutoSize = true };
        private readonly Button _start = new Button { Text = "Start" };
        private readonly Button _stop = new Button { Text = "Stop" };

        public WindowsServiceOperateForm()
        {
            Text = "Windows Service";
            Size = new System.Drawing.Size(420, 170);
            Label label = new Label { Text = "Service:" };
            label.SetBounds(8, 11, 70, 20);
            _name.SetBounds(80, 8, 200, 20);
            Button refresh = new Button { Text = "Refresh" };
            refresh.SetBounds(290, 6, 90, 25);
            _state.Location = new System.Drawing.Point(8, 45);
            _start.SetBounds(80, 80, 90, 25);
            _stop.SetBounds(180, 80, 90, 25);
            refresh.Click += (s, e) => RefreshState();
            _start.Click += (s, e) => Operate(true);
            _stop.Click += (s, e) => Operate(false);
            Controls.AddRange(new Control[] { label, _name, refresh, _state, _start, _stop });
        }

        public string ServiceName
        {
            get { return _name.Text; }
            // Setting the name through this property refreshes the state at once; typing in the
            // box does not, until Refresh is pressed.
            set { _name.Text = value; RefreshState(); }
        }

        public Label State { get { return _state; } }

        public void LockServiceBasicInfo()
        {
            // Only the name box is locked; Refresh, Start and Stop keep working for the fixed
            // service.
            _name.ReadOnly = true;
        }

        public void RefreshState()
        {
            try
            {
                // A new controller per call, disposed at once, so each refresh reads the current
                // status rather than a cached one.
                using (ServiceController service = new ServiceController(ServiceName))
                {
                    ServiceControllerStatus status = service.Status;
                    _state.Text = "State: " + status;
                    // Both buttons are judged from the one status value read above; a pending
                    // state such as StartPending disables both.
                    _start.Enabled = status == ServiceControllerStatus.Stopped;
                    _stop.Enabled = status == ServiceControllerStatus.Running;
                }
            }
            catch (NotImplementedException)
            {
                // Caught ahead of the general handler below so that a machine without a service
                // manager gets its own message.
                NoService("This machine has no Windows service manager.");
            }
            catch (Exception ex)
            {
                NoService("The service can't be reached: " + ex.Message);
            }
        }

        private void NoService(string text)
        {
            _state.Text = text;
            _start.Enabled = _stop.Enabled = false;
        }

        private void Operate(bool start)
        {
            try
            {
                using (ServiceController service = new ServiceController(ServiceName))
                {
                    if (start)
                        service.Start();
                    else
                        service.Stop();
                    // WaitForStatus throws when 30 seconds pass without the target state; that is
                    // reported like any other failure.
                    service.WaitForStatus(start ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                }
            }
            catch (Exception ex)
            {
                UserMessage.ShowError(ex.Message);
            }
            // Runs after failures as well, so the buttons match the real state even when the
            // command failed.
            RefreshState();
        }
    }
}
