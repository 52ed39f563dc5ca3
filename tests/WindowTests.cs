using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SourceGrid;
using Xunit;

// Every window binds port 998: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MT4TestBuddy.Tests
{
    /// <summary>
    /// Runs Form1 on its own UI thread, as the program does, and acts as the MT4 side through the
    /// Remoting proxy that the window serves.
    /// </summary>
    sealed class Window : IDisposable
    {
        public Form1 Form;
        public BuddyAdapter Mt4;
        private readonly Thread _ui;

        public Window()
        {
            // Set from the form's Shown event, so the constructor returns only once the message
            // loop runs and Invoke on the form can be used.
            ManualResetEvent shown = new ManualResetEvent(false);
            _ui = new Thread(() =>
            {
                Form = new Form1();
                Form.Shown += delegate { shown.Set(); };
                Application.Run(Form);
            });
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            // Fails the test if the form is not shown within 30 seconds.
            Assert.True(shown.WaitOne(30000));
            Mt4 = (BuddyAdapter)Activator.GetObject(typeof(BuddyAdapter), "http://127.0.0.1:998/adapteruri");
            // Starts each test from an empty command queue, so Commands() shows only what the test
            // itself caused.
            Mt4.ClearCommand();
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches the whole control tree and takes the first match. A name that matches
            // nothing throws IndexOutOfRangeException.
            return (T)Form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Controls may only be touched on the thread that created them. The read runs there
        /// through Invoke, and its boxed result is cast back.
        /// </summary>
        public T Get<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void Do(Action act)
        {
            Form.Invoke(act);
        }

        public void Click(string name)
        {
            Do(() => Find<Button>(name).PerformClick());
        }

        public void Set(string name, decimal value)
        {
            // Setting Value raises ValueChanged as a user edit would. A value outside the box's
            // Minimum to Maximum range throws ArgumentOutOfRangeException.
            Do(() => Find<NumericUpDown>(name).Value = value);
        }

        public void Raise(Control control, string method, EventArgs e)
        {
            // Calls a protected On... handler through reflection, looked up by the type of e, to
            // simulate input that has no public trigger, such as a mouse press or a double click.
            Do(() => control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e }));
        }

        // A mouse click on a grid row; row 0 is the header.
        public void ClickRow(int row)
        {
            Grid grid = Find<Grid>("grid1");
            Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, row * (grid.Font.Height + 4) + 2, 0));
        }

        public int[] Commands()
        {
            // Reads the queued codes in queue order. Each GetCommand is a separate remote call.
            return Enumerable.Range(0, Mt4.GetCommandCount()).Select(i => Mt4.GetCommand(i)).ToArray();
        }

        public string Text(string name)
        {
            return Get(() => Find<Control>(name).Text);
        }

        public bool Visible(string name)
        {
            return Get(() => Find<Control>(name).Visible);
        }

        public void Dispose()
        {
            // Close runs on the UI thread and ends Application.Run, so Join returns once that
            // thread has exited.
            Do(Form.Close);
            _ui.Join();
        }
    }

    public class WindowTests
    {
        [Fact]
        public void StartServesTheAdapterAndClosingReleasesThePort()
        {
            using (Window w = new Window())
            {
                w.Click("closeall_button");
                // The queue was emptied in the constructor, so the click's code 2 is the only
                // entry.
                Assert.Equal(new[] { 2 }, w.Commands());
            }
            // Start throws SocketException if the closed window still holds port 998.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 998);
            listener.Start();
            listener.Stop();
        }

        [Fact]
        public void PricesAndAccountShowWithTheSymbolsDigitsAndColourTheProfit()
        {
            using (Window w = new Window())
            {
                w.Mt4.UpdateSymbolInfo(5, 0.00001);
                w.Mt4.ClearOrder();
                w.Mt4.AddOrder(1, MT4Code.OP_BUY, 0.1, 1.234, 0, 0);
                w.Mt4.AddOrder(2, MT4Code.OP_SELL, 0.1, 1.234, 0, 0);
                w.Mt4.RaiseOrderChanged();
                // The labels are expected to show the numbers without padding to the symbol's 5
                // digits, for example 1.2347 rather than 1.23470.
                w.Mt4.UpdateInfo(10000, 10012.5, 1.23456, 1.2347);

                Assert.Equal(new[] { "10000", "10012.5", "1.23456", "1.2347" },
                    new[] { "balance_label", "equity_label", "bid_label", "ask_label" }.Select(w.Text));
                NumericUpDown price = w.Find<NumericUpDown>("price_updown");
                Assert.Equal(5, w.Get(() => price.DecimalPlaces));
                Assert.Equal(0.00001m, w.Get(() => price.Increment));
                Grid grid = w.Find<Grid>("grid1");
                // Column 6 is the profit of row 1, the buy. (1.23456 - 1.234) / 0.00001 = 56
                // points, shown in blue. The sell at the same open price loses against either
                // price, so it must start with a minus and be red.
                Assert.Equal("56", w.Get(() => grid[1, 6].DisplayText));
                Assert.Equal(Color.Blue, w.Get(() => grid[1, 6].View.ForeColor));
                Assert.StartsWith("-", w.Get(() => grid[2, 6].DisplayText));
                Assert.Equal(Color.Red, w.Get(() => grid[2, 6].View.ForeColor));
            }
        }

        [Fact]
        public void OrderListFillsAndEmptiesTheGrid()
        {
            using (Window w = new Window())
            {
                w.Mt4.ClearOrder();
                w.Mt4.AddOrder(7, MT4Code.OP_BUYSTOP, 0.2, 1.3, 1.2, 1.4);
                w.Mt4.RaiseOrderChanged();
                Grid grid = w.Find<Grid>("grid1");
                // Row 1 holds ticket, type name, price, lot, SL, TP and an empty profit column for
                // this pending order.
                Assert.Equal(new[] { "7", "BUYSTOP", "1.3", "0.2", "1.2", "1.4", "" },
                    w.Get(() => Enumerable.Range(0, 7).Select(c => grid[1, c].DisplayText).ToArray()));

                w.Mt4.ClearOrder();
                w.Mt4.RaiseOrderChanged();
                // With no orders only the header row is left.
                Assert.Equal(1, w.Get(() => grid.Rows.Count));
            }
        }

        [Fact]
        public void BuyAndSellQueueMarketOrdersWithTheLot()
        {
            using (Window w = new Window())
            {
                w.Set("lot_updown", 0.3m);
                w.Click("buy_button");
                w.Click("sell_button");
                // Both buttons queue code 0 at market: price 0, type OP_BUY then OP_SELL, and the
                // lot taken from lot_updown.
                Assert.Equal(new[] { 0, 0 }, w.Commands());
                Assert.Equal(new[] { MT4Code.OP_BUY, MT4Code.OP_SELL }, new[] { w.Mt4.GetType(0), w.Mt4.GetType(1) });
                Assert.Equal(0.3, w.Mt4.GetLot(1));
                Assert.Equal(0, w.Mt4.GetPrice(0));
            }
        }

        [Fact]
        public void OpenQueuesTheChosenTypeAtMarketOrAtTheProposedPrice()
        {
            using (Window w = new Window())
            {
                w.Mt4.UpdateSymbolInfo(5, 0.00001);
                w.Mt4.UpdateInfo(10000, 10000, 1.2, 1.2002);
                w.Set("sl_updown", 1.1m);
                w.Set("tp_updown", 1.3m);
                int[] types = { MT4Code.OP_BUY, MT4Code.OP_SELL, MT4Code.OP_BUYSTOP, MT4Code.OP_SELLSTOP, MT4Code.OP_BUYLIMIT, MT4Code.OP_SELLLIMIT };
                // With bid 1.2 and ask 1.2002, market types send price 0. BUYSTOP and SELLLIMIT
                // are expected at 1.2004, above the ask, and SELLSTOP and BUYLIMIT at 1.1998,
                // below the bid.
                double[] prices = { 0, 0, 1.2004, 1.1998, 1.1998, 1.2004 };
                for (int i = 0; i < 6; i++)
                {
                    // The lambda captures i, but Invoke runs it before returning, so each call
                    // sees the current value.
                    w.Do(() => w.Find<ComboBox>("type_dropdown").SelectedIndex = i);
                    Assert.Equal(i < 2, w.Visible("price_label"));
                    if (i < 2)
                    {
                        Assert.Equal("Market", w.Text("price_label"));
                    }
                    w.Click("open_button");
                    Assert.Equal(types[i], w.Mt4.GetType(i));
                    // Compared to 9 decimal places, so a price that differs only in its last
                    // binary digits still passes.
                    Assert.Equal(prices[i], w.Mt4.GetPrice(i), 9);
                    Assert.Equal(new[] { 1.1, 1.3 }, new[] { w.Mt4.GetSL(i), w.Mt4.GetTP(i) });
                }
                // new int[6] is six zeros: every type queued code 0.
                Assert.Equal(new int[6], w.Commands());
            }
        }

        [Fact]
        public void DoubleClickOnAPriceBoxFillsItWithBidOrClearsIt()
        {
            using (Window w = new Window())
            {
                w.Mt4.UpdateInfo(10000, 10000, 1.2, 1.2002);
                NumericUpDown sl = w.Find<NumericUpDown>("sl_updown");
                // The double click goes to the text box inside the NumericUpDown, not to the
                // updown itself.
                TextBox box = sl.Controls.OfType<TextBox>().First();
                w.Raise(box, "OnDoubleClick", EventArgs.Empty);
                // The first double click fills in the bid, 1.2. The second, on a box that is no
                // longer zero, clears it to 0.
                Assert.Equal(1.2m, w.Get(() => sl.Value));
                w.Raise(box, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(0m, w.Get(() => sl.Value));
            }
        }

        [Fact]
        public void SelectedOrderFillsTheFieldsAndIsModifiedOrClosed()
        {
            using (Window w = new Window())
            {
                w.Mt4.ClearOrder();
                w.Mt4.AddOrder(5, MT4Code.OP_BUY, 0.2, 1.2, 1.1, 1.3);
                w.Mt4.AddOrder(6, MT4Code.OP_SELLSTOP, 0.4, 1.19, 1.25, 1.15);
                w.Mt4.RaiseOrderChanged();

                // Row 2 is the second order, ticket 6, because row 0 is the header.
                w.ClickRow(2);
                Assert.Equal(new[] { "6", "SELLSTOP" }, new[] { w.Text("ticket_label"), w.Text("type_label") });
                Assert.Equal(new[] { 1.19m, 0.4m, 1.25m, 1.15m },
                    new[] { "price_updown", "lot_updown", "sl_updown", "tp_updown" }.Select(n => w.Get(() => w.Find<NumericUpDown>(n).Value)));
                // With a pending order selected, the price box is editable and Close takes the
                // place of Open.
                Assert.True(w.Visible("close_button") && w.Visible("price_updown") && !w.Visible("open_button"));
                w.Set("sl_updown", 1.26m);
                w.Click("modify_button");
                w.Click("close_button");
                // Modify queues code 4 and Close queues code 3, both for ticket 6. The modify
                // entry carries the edited SL of 1.26 and the unchanged price and TP.
                Assert.Equal(new[] { 4, 3 }, w.Commands());
                Assert.Equal(new[] { 6, 6 }, new[] { w.Mt4.GetTicket(0), w.Mt4.GetTicket(1) });
                Assert.Equal(new[] { 1.19, 1.26, 1.15 }, new[] { w.Mt4.GetPrice(0), w.Mt4.GetSL(0), w.Mt4.GetTP(0) });

                w.ClickRow(1);
                // For the market order, ticket 5, the price shows as text and the box is hidden.
                Assert.Equal("1.2", w.Text("price_label"));
                Assert.False(w.Visible("price_updown"));

                w.Click("clearsel_button");
                Assert.Equal("", w.Text("ticket_label"));
                Assert.True(w.Visible("open_button") && !w.Visible("close_button"));
                // Emptied so the last assertion sees only what Modify does when nothing is
                // selected.
                w.Mt4.ClearCommand();
                w.Click("modify_button");
                Assert.Empty(w.Commands());
            }
        }

        [Fact]
        public void CloseAllPauseContinueAndSkipQueueTheirCommands()
        {
            using (Window w = new Window())
            {
                w.Click("closeall_button");
                w.Click("skipbar_button");
                // Both buttons queue in click order: 2 for close all, then 11 for skip bar.
                Assert.Equal(new[] { 2, 11 }, w.Commands());

                w.Click("pause_button");
                // Pause is a flag on the adapter, read here as 1 and then 0, and the two buttons
                // swap visibility each time.
                Assert.Equal(1, w.Mt4.Pause);
                Assert.True(w.Visible("continue_button") && !w.Visible("pause_button"));
                w.Click("continue_button");
                Assert.Equal(0, w.Mt4.Pause);
                Assert.True(w.Visible("pause_button") && !w.Visible("continue_button"));
            }
        }

        [Fact]
        public void PauseConditionsAreSentAndSetPauseShowsContinue()
        {
            using (Window w = new Window())
            {
                w.Set("highpause_updown", 1.3m);
                w.Set("lowpause_updown", 1.1m);
                // The queue is emptied after the updowns are set, so only commands from the
                // checkboxes are counted.
                w.Mt4.ClearCommand();
                w.Do(() => w.Find<CheckBox>("large_check").Checked = true);
                // Checking large_check queues three codes, and the first one carries the high
                // price of 1.3.
                Assert.Equal(new[] { 5, 8, 10 }, w.Commands());
                Assert.Equal(1.3, w.Mt4.GetPrice(0));
                w.Mt4.ClearCommand();
                w.Do(() => w.Find<CheckBox>("small_check").Checked = true);
                w.Do(() => w.Find<CheckBox>("change_check").Checked = true);
                w.Do(() => w.Find<CheckBox>("large_check").Checked = false);
                // The three changes queue nine entries in all. Only the last three are checked,
                // with index 7 expected to carry the low price of 1.1.
                Assert.Equal(new[] { 6, 7, 9 }, w.Commands().Skip(6));
                Assert.Equal(1.1, w.Mt4.GetPrice(7));

                // A pause set through the adapter, as the tester does when a condition is hit,
                // must also show Continue.
                w.Mt4.SetPause(1);
                Assert.True(w.Visible("continue_button") && !w.Visible("pause_button"));
                w.Click("continue_button");
            }
        }

        [Fact]
        public void TopmostFollowsItsCheckbox()
        {
            using (Window w = new Window())
            {
                // The window starts topmost, and unchecking topmost_check turns TopMost off.
                Assert.True(w.Get(() => w.Form.TopMost));
                w.Do(() => w.Find<CheckBox>("topmost_check").Checked = false);
                Assert.False(w.Get(() => w.Form.TopMost));
            }
        }

        [Fact]
        public void ChineseAndEnglishSwitchTheTextsAndKeepTheSelection()
        {
            using (Window w = new Window())
            {
                Grid grid = w.Find<Grid>("grid1");
                w.Do(() => w.Find<ComboBox>("type_dropdown").SelectedIndex = 1);
                // After the switch, the header and the market label are checked by their exact
                // Chinese text, and the checkbox only by no longer being English.
                w.Click("chinese_button");
                Assert.NotEqual("Topmost", w.Text("topmost_check"));
                Assert.Equal("訂單#", w.Get(() => grid[0, 0].DisplayText));
                Assert.Equal("市場價", w.Text("price_label"));
                // The dropdown's items are rebuilt from resources, yet index 1 must remain
                // selected.
                Assert.Equal(1, w.Get(() => w.Find<ComboBox>("type_dropdown").SelectedIndex));

                w.Mt4.ClearOrder();
                w.Mt4.AddOrder(3, MT4Code.OP_BUYLIMIT, 0.1, 1.1, 0, 0);
                w.Mt4.RaiseOrderChanged();
                w.ClickRow(1);
                // The price is edited but not sent. It must survive the switch back to English, as
                // must the selected ticket and the visible price box.
                w.Set("price_updown", 1.05m);
                w.Click("english_button");
                Assert.Equal("Topmost", w.Text("topmost_check"));
                Assert.Equal("Order#", w.Get(() => grid[0, 0].DisplayText));
                Assert.Equal("3", w.Text("ticket_label"));
                Assert.Equal(1.05m, w.Get(() => w.Find<NumericUpDown>("price_updown").Value));
                Assert.True(w.Visible("price_updown"));
            }
        }

        [Fact]
        public void LinksOpenWithTheDesktopsOpener()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string opened = Path.Combine(dir, "opened");
            // A fake xdg-open appends each argument it receives to the file opened, so the test
            // sees what the form asked the desktop to open without starting any program.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            // The script needs the execute bit, and chmod requires a Unix-like system.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The fake goes first on PATH, using the Unix separator. The finally block restores
            // PATH for the tests that follow.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                using (Window w = new Window())
                {
                    foreach (string link in new[] { "linkLabel1", "linkLabel2" })
                    {
                        LinkLabel label = w.Find<LinkLabel>(link);
                        w.Raise(label, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(label.Links[0]));
                    }
                }
                // The opener runs as separate processes, so the test polls up to 50 times 100 ms,
                // or 5 seconds, for both lines to appear.
                for (int i = 0; i < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); i++)
                {
                    Thread.Sleep(100);
                }
                // Expected in click order: the web link first, then the mail link.
                Assert.Equal(new[] { "http://testbuddy.example", "mailto:support@testbuddy.example" }, File.ReadAllLines(opened));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
