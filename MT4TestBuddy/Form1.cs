/*
 * Runs a window that shows and drives a trading session held by a BuddyAdapter, which the form
 * publishes over an HTTP remoting channel on the loopback interface. The adapter raises
 * InfoChanged and OrderChanged; the form moves those onto the UI thread, refreshes balance, quotes
 * and per-order profit, and rebuilds the order grid from the adapter's list. User actions go the
 * other way: buttons and up-down boxes call Open, Close, Modify, CloseAll, the pause setters and
 * SkipToNextBar on that same adapter. Selecting a grid row switches the panel from opening a new
 * order to editing that order, and the language buttons swap the UI culture and rebuild the grid
 * headers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;

using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Selection;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace MT4TestBuddy
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The one remoted instance shared with outside callers; every price, order and pause
        /// setting the form shows or changes goes through it.
        /// </summary>
        private BuddyAdapter _adapter;
        /// <summary>
        /// Kept so OnClosed can unregister the same channel that InitAdapter registered.
        /// </summary>
        private HttpChannel _channel;
        bool _numericSetuped;
        /// <summary>
        /// Shared cell views for the profit column: blue above zero, red below, black at zero or
        /// for pending orders. Their colours are set in the constructor.
        /// </summary>
        private SourceGrid.Cells.Views.Cell _blueView = new SourceGrid.Cells.Views.Cell();
	    private SourceGrid.Cells.Views.Cell _redView = new SourceGrid.Cells.Views.Cell();
        private SourceGrid.Cells.Views.Cell _normalView = new SourceGrid.Cells.Views.Cell();

        public Form1()
        {
            InitializeComponent();            
            // Registers the channel and creates _adapter, which the event subscriptions below
            // depend on.
            InitAdapter();

            // Row 0 becomes the header row (the grid has one fixed row), so order rows always
            // start at index 1.
            grid1.Rows.Insert(0);
            grid1.Columns[0].Width = 40;
            grid1.Columns[1].Width = 70;
            grid1.Columns[2].Width = 60;
            grid1.Columns[3].Width = 40;
            grid1.Columns[4].Width = 60;
            grid1.Columns[5].Width = 60;
            grid1.Columns[6].Width = 70;
            SetGridColumnText();

            // Selecting or clearing a row switches between open mode and edit mode.
            grid1.Selection.SelectionChanged += new RangeRegionChangedEventHandler(Selection_SelectionChanged);

            _numericSetuped = false;

            _blueView.ForeColor = Color.Blue;
            _redView.ForeColor = Color.Red;
            _normalView.ForeColor = Color.Black;

            // Adapter events may arrive off the UI thread; the handlers marshal them with Invoke
            // before touching controls.
            _adapter.InfoChanged += new EventHandler(_adapter_InfoChanged);
            _adapter.OrderChanged += new EventHandler(_adapter_OrderChanged);

            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono raises a NumericUpDown's double click on its text box only: hand it on to the box.
                MethodInfo onDoubleClick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (NumericUpDown num in Controls.OfType<NumericUpDown>())
                {
                    num.Controls.OfType<TextBox>().First().DoubleClick += delegate { onDoubleClick.Invoke(num, new object[] { EventArgs.Empty }); };
                }
            }
        }

        /// <summary>
        /// Fills the edit panel from the first selected row, reading back the cells ResetOrder
        /// wrote: ticket, type, price, lot, SL and TP in columns 0 to 5. Any parse failure, or a
        /// value outside an up-down's range, throws and is swallowed by the empty catch, leaving
        /// the panel partly filled.
        /// </summary>
        private void Selection_SelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            try
            {
                // No selection: back to open mode with SL, TP, ticket and price text cleared.
                if (grid1.Selection.IsEmpty() == true)
                {
                    SetOpenMode(true);
                    sl_updown.Value = 0;
                    tp_updown.Value = 0;
                    ticket_label.Text = "";
                    price_label.Text = "";
                }
                else
                {
                    SetOpenMode(false);
                    // Only the first selected row is used; with row selection mode that is the
                    // clicked order.
                    int i = grid1.Selection.GetSelectionRegion().GetRowsIndex()[0];
                    // lot_updown has a 0.1 minimum and one decimal place from the designer, so a
                    // smaller lot throws here and ends the update.
                    lot_updown.Value = (decimal)double.Parse(grid1[i, 3].DisplayText);
                    sl_updown.Value = (decimal)double.Parse(grid1[i, 4].DisplayText);
                    tp_updown.Value = (decimal)double.Parse(grid1[i, 5].DisplayText);
                    ticket_label.Text = grid1[i, 0].DisplayText;
                    type_label.Text = grid1[i, 1].DisplayText;
                    // Market orders show their fill price as fixed text; pending orders get an
                    // editable price that Modify sends back.
                    if (type_label.Text == "BUY" || type_label.Text == "SELL")
                    {
                        price_updown.Visible = false;
                        price_label.Visible = true;
                        price_label.Text = grid1[i, 2].DisplayText;
                    }
                    else
                    {
                        price_updown.Visible = true;
                        price_label.Visible = false;
                        price_updown.Value = (decimal)double.Parse(grid1[i, 2].DisplayText);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// True shows the controls for opening an order (type, price entry, open button, editable
        /// lot); false shows the selected order's controls (close button, type and price labels).
        /// The lot is locked in edit mode because Modify takes no lot.
        /// </summary>
        private void SetOpenMode(bool b)
        {
            open_button.Visible = b;
            price_updown.Visible = b;
            type_dropdown.Visible = b;
            lot_updown.Enabled = b;
            close_button.Visible = !b;
            price_label.Visible = !b;
            type_label.Visible = !b;
        }

        /// <summary>
        /// Withdraws the remoted adapter and then unregisters its channel, so outside callers can
        /// no longer reach it once the window is closed.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            RemotingServices.Disconnect(_adapter);
            ChannelServices.UnregisterChannel(_channel);
            base.OnClosed(e);
        }

        private void InitAdapter()
        {
            // Listens on port 998, bound to the loopback interface, so only local processes can
            // connect.
            IDictionary props = new Hashtable();
            props["port"] = 998;
            props["bindTo"] = "127.0.0.1";
            _channel = new HttpChannel(props, null, null);
            ChannelServices.RegisterChannel(_channel, false);
		    _adapter = new BuddyAdapter();
            // Publishes this one instance under the URI "adapteruri"; remote calls act on the same
            // object the form reads.
            RemotingServices.Marshal(_adapter, "adapteruri");            
        }

        void _adapter_OrderChanged(object sender, EventArgs e)
        {
            OrderChangeLogic();
        }

        void _adapter_InfoChanged(object sender, EventArgs e)
        {
            InfoChangeLogic();    
        }

        /// <summary>
        /// Rebuilds the order grid on the UI thread. Invoke is synchronous, so the raising thread
        /// waits until the grid is rebuilt.
        /// </summary>
        private void OrderChangeLogic()
        {
            if (this.InvokeRequired == true)
            {
                Invoke(new MethodInvoker(OrderChangeLogic));
                return;
            }
            
            try 
            {
                // Lock sits inside the try so Unlock in the finally runs even if ResetOrder
                // throws; the adapter stays locked while its order list is copied into the grid.
                _adapter.Lock();             
                ResetOrder();
            }
            finally
            {
                _adapter.Unlock();
            }
        }

        /// <summary>
        /// Refreshes account figures, quotes and every row's profit on the UI thread.
        /// </summary>
        private void InfoChangeLogic()
        {          
            if (this.InvokeRequired == true)
            {            
                Invoke(new MethodInvoker(InfoChangeLogic));
                return;
            }

            if (_numericSetuped == false)
            {
                SetupNumericControl();
            }                        

            balance_label.Text = _adapter.Balance.ToString();
            equity_label.Text = _adapter.Equity.ToString();
            bid_label.Text = _adapter.Bid.ToString();
            ask_label.Text = _adapter.Ask.ToString();
            // Starts at 1 to skip the header row.
            for (int i = 1 ; i < grid1.Rows.Count ; i++)
            {
                SetProfit(i);
            }
            grid1.Refresh();

            // Pause the order if pause condition reached
            if (_adapter.Pause == 1 && continue_button.Visible == false)
            {
				// Going through the click handler also swaps the pause and continue buttons, so
				// the UI matches a pause set inside the adapter; the Visible check keeps this from
				// repeating on every update.
				pause_button_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears every order row while keeping row 0, then writes one row per order in list order:
        /// ticket, type text, price, lot, SL, TP and an empty profit cell that SetProfit fills. For
        /// example, two orders become rows 1 and 2.
        /// </summary>
        private void ResetOrder()
        {   
            while (grid1.Rows.Count > 1)
            {
                grid1.Rows.Remove(1);
            }

            List<Order> ol = _adapter.GetOrderList();
            for (int i = 0; i < ol.Count; i++)
            {
                Order o = ol[i];
                grid1.Rows.Insert(i + 1);
                grid1[i + 1, 0] = new Cell(o.Ticket.ToString());
                grid1[i + 1, 1] = new Cell(GetTypeString(o.Type));
                grid1[i + 1, 2] = new Cell(o.Price.ToString());
                grid1[i + 1, 3] = new Cell(o.Lot.ToString());
                grid1[i + 1, 4] = new Cell(o.SL.ToString());
                grid1[i + 1, 5] = new Cell(o.TP.ToString());
                grid1[i + 1, 6] = new Cell("");
				SetProfit(i + 1);
            }
        }

        /// <summary>
        /// Market buy at the current lot, with price, SL and TP all passed as 0.
        /// </summary>
        private void buy_button_Click(object sender, EventArgs e)
        {
            _adapter.Open(MT4Code.OP_BUY, 0, (double)lot_updown.Value,0,0);
        }

        private void sell_button_Click(object sender, EventArgs e)
        {
            _adapter.Open(MT4Code.OP_SELL, 0, (double)lot_updown.Value, 0, 0);
        }
        
        private void closeall_button_Click(object sender, EventArgs e)
        {
            _adapter.CloseAll();
        }

        /// <summary>
        /// Sets the adapter's pause flag and swaps the buttons; a visible continue_button is how
        /// the form records that it is paused.
        /// </summary>
        private void pause_button_Click(object sender, EventArgs e)
        {
            _adapter.Pause = 1;
            continue_button.Visible = true;
            pause_button.Visible = false;
        }

        private void continue_button_Click(object sender, EventArgs e)
        {
            _adapter.Pause = 0;
            continue_button.Visible = false;
            pause_button.Visible = true;
        }

        private void topmost_check_CheckedChanged(object sender, EventArgs e)
        {
            TopMost = topmost_check.Checked;
        }

        /// <summary>
        /// Maps an MT4Code order type to the text the grid shows. SetProfit and
        /// Selection_SelectionChanged compare against "BUY" and "SELL", so these strings must stay
        /// in step with them. Unknown types give an empty string.
        /// </summary>
        private string GetTypeString(int type)
        {
            if (type == MT4Code.OP_BUY)
            {
                return "BUY";
            }
            if (type == MT4Code.OP_SELL)
            {
                return "SELL";
            }
            if (type == MT4Code.OP_BUYLIMIT)
            {
                return "BUYLIMIT";
            }
            if (type == MT4Code.OP_SELLLIMIT)
            {
                return "SELLLIMIT";
            }
            if (type == MT4Code.OP_BUYSTOP)
            {
                return "BUYSTOP";
            }
            if (type == MT4Code.OP_SELLSTOP)
            {
                return "SELLSTOP";
            }
            return "";
        }

        /// <summary>
        /// Profit in points for row i: (Bid − price) / Point for BUY and (price − Ask) / Point for
        /// SELL, cast to int so it truncates toward zero. For example, a BUY at 1.2000 with Bid
        /// 1.2053 and Point 0.0001 gives 53, shown blue; a SELL at 1.2000 with Ask 1.2010 gives
        /// −10, shown red. Pending orders get an empty cell and the black view, since profit stays
        /// 0.
        /// </summary>
        private void SetProfit(int i)
        {            
            // Reads the price cell written by ResetOrder; a non-numeric value throws.
            double price = double.Parse(grid1[i, 2].Value.ToString());
            int profit = 0;
            if (grid1[i, 1].DisplayText == "BUY")
            {
                profit = (int)((_adapter.Bid - price) / _adapter.Point);
                grid1[i, 6].Value = profit.ToString();

            }
            else if (grid1[i, 1].DisplayText == "SELL")
            {
                profit = (int)((price - _adapter.Ask) / _adapter.Point);
                grid1[i, 6].Value = profit.ToString();
            }
            else
            {
                grid1[i, 6].Value = "";
            }

            if (profit > 0)
            {
                grid1[i, 6].View = _blueView;
            }
            else if (profit < 0)
            {
                grid1[i, 6].View = _redView;
            }
            else
            {
                grid1[i, 6].View = _normalView;
            }
        }

        /// <summary>
        /// Matches the price up-downs to the symbol, taking decimal places from Digits and the step
        /// from Point. For example, Digits 5 and Point 0.00001 make one arrow click move the value
        /// by 0.00001. lot_updown keeps its own settings.
        /// </summary>
        private void SetupNumericControl()
        {
            sl_updown.DecimalPlaces = (int)_adapter.Digits;
            tp_updown.DecimalPlaces = sl_updown.DecimalPlaces;
            price_updown.DecimalPlaces = sl_updown.DecimalPlaces;
            highpause_updown.DecimalPlaces = sl_updown.DecimalPlaces;
            lowpause_updown.DecimalPlaces = sl_updown.DecimalPlaces;

            sl_updown.Increment = (decimal)_adapter.Point;
            tp_updown.Increment = sl_updown.Increment;
            price_updown.Increment = sl_updown.Increment;
            highpause_updown.Increment = sl_updown.Increment;
            lowpause_updown.Increment = sl_updown.Increment;

            _numericSetuped = false;
        }

        /// <summary>
        /// ticket_label is empty when no row is selected, so nothing is sent.
        /// </summary>
        private void close_button_Click(object sender, EventArgs e)
        {
            if (ticket_label.Text != "")
            {
                _adapter.Close(int.Parse(ticket_label.Text));
            }
        }

        private void modify_button_Click(object sender, EventArgs e)
        {
            if (ticket_label.Text != "")
            {
                _adapter.Modify(int.Parse(ticket_label.Text), (double)price_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
            }
        }

        /// <summary>
        /// Shared by the SL, TP and both pause-level boxes: a double click toggles between 0 and
        /// the current Bid, for example 0 → 1.2053 → 0.
        /// </summary>
        private void updown_DoubleClick(object sender, EventArgs e)
        {
            NumericUpDown num = (NumericUpDown) sender;
            if (num.Value == 0)
            {
                num.Value = (decimal)_adapter.Bid;
            }
            else
            {
                num.Value = 0;
            }
        }

        /// <summary>
        /// A double click on 0 refills the default price for the chosen type through
        /// type_dropdown_SelectedIndexChanged; any other value is cleared to 0.
        /// </summary>
        private void price_updown_DoubleClick(object sender, EventArgs e)
        {
            if (price_updown.Value == 0)
            {                
                type_dropdown_SelectedIndexChanged(this, EventArgs.Empty);
            }
            else
            {
                price_updown.Value = 0;
            }        
        }

        private void clearsel_button_Click(object sender, EventArgs e)
        {
            // Clearing the selection raises SelectionChanged, which puts the panel back in open
            // mode.
            grid1.Selection.ResetSelection(true);
        }

        /// <summary>
        /// Sets the price entry for the chosen type, with indices matching open_button_Click.
        /// Indices 0 and 1 are market orders with no price; 2 (buy stop) and 5 (sell limit) start
        /// 20 points above Ask; 3 (sell stop) and 4 (buy limit) start 20 points below Bid. For
        /// example, Ask 1.2050 with Point 0.0001 gives 1.2070.
        /// </summary>
        private void type_dropdown_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selected order keeps its price: the language switch restores the hidden dropdown's selection.
            if (type_dropdown.Visible == false)
            {
                return;
            }
            if (type_dropdown.SelectedIndex < 2)
            {
                price_updown.Visible = false;
                price_label.Visible = true;
                // topmost_check's localized caption tells which language is active.
                if (topmost_check.Text == "Topmost")
                    price_label.Text = "Market";
                else
                    price_label.Text = "市場價";
            }
            else if (type_dropdown.SelectedIndex == 2 || type_dropdown.SelectedIndex == 5)
            {                
                price_updown.Visible = true;
                price_label.Visible = false;
                price_updown.Value = (decimal)(_adapter.Ask + _adapter.Point*20);
            }
            else
            {
                price_updown.Visible = true;
                price_label.Visible = false;
                price_updown.Value = (decimal)(_adapter.Bid - _adapter.Point * 20);
            }
        }

        /// <summary>
        /// The dropdown order is 0 buy, 1 sell, 2 buy stop, 3 sell stop, 4 buy limit, 5 sell limit;
        /// market orders pass price 0. With no selection (−1) nothing is opened.
        /// </summary>
        private void open_button_Click(object sender, EventArgs e)
        {
            switch (type_dropdown.SelectedIndex)
            {
                case 0:
                    _adapter.Open(MT4Code.OP_BUY, 0, (double)lot_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
                    break;
                case 1:
                    _adapter.Open(MT4Code.OP_SELL, 0, (double)lot_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
                    break;
                case 2:
                    _adapter.Open(MT4Code.OP_BUYSTOP, (double)price_updown.Value, (double)lot_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
                    break;
                case 3:
                    _adapter.Open(MT4Code.OP_SELLSTOP, (double)price_updown.Value, (double)lot_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
                    break;
                case 4:
                    _adapter.Open(MT4Code.OP_BUYLIMIT, (double)price_updown.Value, (double)lot_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
                    break;
                case 5:
                    _adapter.Open(MT4Code.OP_SELLLIMIT, (double)price_updown.Value, (double)lot_updown.Value, (double)sl_updown.Value, (double)tp_updown.Value);
                    break;
            }
        }

        private void chinese_button_Click(object sender, EventArgs e)
        {
            // CultureManager re-applies the form's resources for the new culture, which also
            // changes topmost_check.Text. The grid headers are rebuilt afterwards because they are
            // set in code, not from resources.
            Infralution.Localization.CultureManager.ApplicationUICulture = new System.Globalization.CultureInfo("zh-TW");
            SetGridColumnText();
        }

        private void english_button_Click(object sender, EventArgs e)
        {
            Infralution.Localization.CultureManager.ApplicationUICulture = new System.Globalization.CultureInfo("en");            
            SetGridColumnText();
        }

        /// <summary>
        /// Picks the header text by comparing topmost_check's caption with its English text, so it
        /// must run after a culture change has updated that control.
        /// </summary>
        private void SetGridColumnText()
        {
            if (topmost_check.Text == "Topmost")
            {
                grid1[0, 0] = new ColumnHeader("Order#");
                grid1[0, 1] = new ColumnHeader("Type");
                grid1[0, 2] = new ColumnHeader("Price");
                grid1[0, 3] = new ColumnHeader("Lot");
                grid1[0, 4] = new ColumnHeader("SL");
                grid1[0, 5] = new ColumnHeader("TP");
                grid1[0, 6] = new ColumnHeader("Profit(Pipe)");
            }
            else
            {
                grid1[0, 0] = new ColumnHeader("訂單#");
                grid1[0, 1] = new ColumnHeader("類形");
                grid1[0, 2] = new ColumnHeader("價格");
                grid1[0, 3] = new ColumnHeader("倉位");
                grid1[0, 4] = new ColumnHeader("止損價");
                grid1[0, 5] = new ColumnHeader("止盈價");
                grid1[0, 6] = new ColumnHeader("盈利(點子)");               
            } 
            grid1.Refresh();
        }

		/// <summary>
		/// Shared handler for the three pause checkboxes and both level boxes: any change resends
		/// all three settings, so the adapter holds the current state of every one of these
		/// controls.
		/// </summary>
		private void pausecheck_checked(object sender, EventArgs arg)
		{
            _adapter.SetPauseLarge(large_check.Checked, (double)highpause_updown.Value);
            _adapter.SetPauseSmall(small_check.Checked, (double)lowpause_updown.Value);
            _adapter.SetPauseChange(change_check.Checked); 
		}

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("http://testbuddy.example");
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenLink("mailto:support@testbuddy.example");
        }

        private static void OpenLink(string link)
        {
            // Mono's shell execute stops once it has found xdg-open, so on Unix the opener is started itself.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", link);
            }
            else
            {
                // Elsewhere the link goes straight to shell execute, which opens it with its
                // registered handler.
                System.Diagnostics.Process.Start(link);
            }
        }

        private void skipbar_button_Click(object sender, EventArgs e)
        {
            _adapter.SkipToNextBar();
        }
	}
}
