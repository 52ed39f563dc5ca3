/*
 * Queues trading commands from a window for an MT4 side to poll, and carries account, price,
 * symbol and order data back. All state lives in static fields, so every BuddyAdapter instance in
 * the process shares one command list, one order list and one mutex named MT4BUDDY. Command
 * methods append an OrderCommand under that mutex. The poller reads entries by index through
 * GetCommand and the order getters, then clears the list. UpdateInfo, SetPause and
 * RaiseOrderChanged notify subscribers through InfoChanged and OrderChanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MT4TestBuddy
{
	public class BuddyAdapter : MarshalByRefObject
	{
		/// <summary>
		/// The null checks make the first instance create the shared mutex and lists, and later
		/// instances reuse them.
		/// </summary>
		public BuddyAdapter()
		{
			if (_mutex == null)
			{
				// A named Windows mutex, created unowned, is shared with any process that opens
				// the same name.
				_mutex = new Mutex(false, "MT4BUDDY");
			}
			if (_cmdList == null)
			{
				_cmdList = new List<OrderCommand>();
			}
			if (_orderList == null)
			{
				_orderList = new List<Order>();
			}
		}

		~BuddyAdapter()
		{
		}

		// The window serves one instance for as long as it is open: no lease may disconnect it when the
		// MT4 side is idle for a few minutes.
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Open(int type, double price, double lot, double sl, double tp)
		{
			// Only the fields this command needs are set; the rest stay zero, so Open carries
			// Ticket 0.
			OrderCommand c = new OrderCommand();
			c.cmd = 0;			// open
			c.o = new Order();
			c.o.Type = type;
			c.o.Price = price;
			c.o.Lot = lot;
			c.o.SL = sl;
			c.o.TP = tp;
			AddCommand(c);
		}

		public void CloseAll()
		{
			OrderCommand c = new OrderCommand();
			c.cmd = 2;			// close all
			AddCommand(c);
		}

		public void Close(int ticket)
		{
			OrderCommand c = new OrderCommand();
			c.cmd = 3;			// close
			c.o = new Order();
			c.o.Ticket = ticket;
			AddCommand(c);
		}

		public void Modify(int ticket, double price, double sl, double tp)
		{
			OrderCommand c = new OrderCommand();
			c.cmd = 4;			// Modify
			c.o = new Order();
			c.o.Ticket = ticket;
			c.o.SL = sl;
			c.o.TP = tp;
			c.o.Price = price;
			AddCommand(c);
		}

		public void SetPauseLarge(bool set, double price)
		{
			OrderCommand c = new OrderCommand();
			if (set)
			{
				c.cmd = 5;	// Set large
			}
			else
			{
				c.cmd = 6;	// Clear large
			}
			c.o = new Order();
			c.o.Price = price;
			AddCommand(c);
		}
		public void SetPauseSmall(bool set, double price)
		{
			OrderCommand c = new OrderCommand();
			if (set)
			{
				c.cmd = 7;	// Set small
			}
			else
			{
				c.cmd = 8;	// Clear small
			}
			c.o = new Order();
			c.o.Price = price;
			AddCommand(c);
		}
		public void SetPauseChange(bool set)
		{
			OrderCommand c = new OrderCommand();
			if (set)
			{
				c.cmd = 9;	// Set change
			}
			else
			{
				c.cmd = 10;	// Clear change
			}
			// A blank Order is attached here, so the order getters return zeros for codes 9 and 10
			// instead of throwing.
			c.o = new Order();
			AddCommand(c);
		}
		public void SkipToNextBar()
		{
			OrderCommand c = new OrderCommand();
			c.cmd = 11;	// SkipToNextBar
			AddCommand(c);
		}
		/// <summary>
		/// The index must lie between 0 and GetCommandCount() minus one, or List throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public int GetCommand(int index)
		{
			return _cmdList[index].cmd;
		}

		public int GetTicket(int index)
		{
			// CloseAll and SkipToNextBar leave the command's o null, so this getter and the other order
			// getters throw NullReferenceException for those commands.
			return _cmdList[index].o.Ticket;
		}

		public int GetType(
		    int index
		)
		{
		    return _cmdList[index].o.Type;
		}
		public double GetPrice(
		    int index
		)
		{
		    return _cmdList[index].o.Price;
		}

		public double GetLot(
		    int index
		)
		{
		    return _cmdList[index].o.Lot;
		}

		public double GetSL(
		    int index
		)
		{
		    return _cmdList[index].o.SL;
		}

		public double GetTP(
		    int index
		)
		{
		    return _cmdList[index].o.TP;
		}

		/// <summary>
		/// Takes no lock itself, so a reader can wrap the count, the reads and this clear in Lock
		/// and Unlock; no AddCommand then lands in between and is lost.
		/// </summary>
		public void ClearCommand()
		{
			_cmdList.Clear();
		}

		public void UpdateInfo(
		    double balance,
		    double equity,
		    double bid,
		    double ask
		    )
		{
		    _balance = balance;
		    _equity = equity;
		    _bid = bid;
		    _ask = ask;
		    // Copying the event to a local keeps a handler removed after the null check from
		    // causing a null call.
		    EventHandler handler = InfoChanged;
		    if (handler != null)
		    {
		        handler(this, EventArgs.Empty);
		    }
		}

		/// <summary>
		/// Unlike the Pause setter, this also raises InfoChanged.
		/// </summary>
		public void SetPause(int pause)
		{
			_pause = pause;
			EventHandler handler = InfoChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		public double Balance
		{
			get
			{
				return _balance;
			}
		    
		}

		public double Equity
		{
			get
			{
				return _equity;
			}
		    
		}
		public double Bid
		{
			get
			{
				return _bid;
			}
		    
		}
		
		public double Ask
		{
			get
			{
				return _ask;
			}
		}

		/// <summary>
		/// Starts at 4 with Point 0.0001 until UpdateSymbolInfo replaces both, which raises no
		/// event.
		/// </summary>
		public double Digits
		{
			get
			{
				return _digits;
			}
		}

		public double Point
		{
			get
			{
				return _point;
			}
		}

		public int GetCommandCount()
		{
			return _cmdList.Count;
		}

		public int Pause
		{
			get
			{
				return _pause;
			}
			set
			{
				_pause = value;
			}
		}
		
		/// <summary>
		/// Takes no mutex and raises nothing, so a batch of AddOrder calls followed by one
		/// RaiseOrderChanged notifies once.
		/// </summary>
		public void AddOrder(
		    int ticket,
		    int type,
		    double lot,
		    double price,
		    double sl,
		    double tp
		    )
		{
			Order newOrder = new Order();
			newOrder.Ticket = ticket;
			newOrder.Type = type;
			newOrder.Price = price;
			newOrder.SL = sl;
			newOrder.TP = tp;
			newOrder.Lot = lot;
			_orderList.Add(newOrder);
		}

		public void ClearOrder()
		{
			_orderList.Clear();
		}
		
		public void RaiseOrderChanged()
		{
			EventHandler handler = OrderChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}


		public event EventHandler OrderChanged;

		public event EventHandler InfoChanged;


		private static double _balance = 0;
		private static double _equity = 0;
		private static double _bid = 0;
		private static double _ask = 0;
		private static double _digits = 4;
		private static double _point = 0.0001;

		
		private static int _pause = 0;
		
		private void AddCommand(OrderCommand cmd)
		{
			// Waits with no timeout, so it blocks for as long as another holder keeps the mutex
			// after Lock.
			_mutex.WaitOne();
		    _cmdList.Add(cmd);
		    _mutex.ReleaseMutex();
		}

		public void Lock()
		{
			_mutex.WaitOne();
		}
		public void Unlock()
		{
			// A Mutex belongs to the thread that waited on it, so Unlock must run on Lock's thread
			// or ReleaseMutex throws ApplicationException.
			_mutex.ReleaseMutex();
		}

		public List<Order> GetOrderList()
		{
			// Returns the live shared list, not a copy, so later AddOrder and ClearOrder calls
			// change what the caller holds.
			return _orderList;
		}

		public void UpdateSymbolInfo(
		    double digits,
		    double point
		    )
		{
			_digits = digits;
			_point = point;
		}

		private static List< OrderCommand > _cmdList;
		private static List<Order> _orderList;
		private static Mutex _mutex;
		
	}

	public class Order
	{
		public int Ticket;
		public int Type;
		public double Price;
		public double SL;
		public double TP;
		public double Lot;
	}

	public class OrderCommand
	{
	    public int cmd;
	    public Order o;
	}
	
	/// <summary>
	/// Only the first constructor call creates the static mutex, so later instances ignore their
	/// name and lock that same mutex.
	/// </summary>
	public class StaticMutex
	{
		public StaticMutex(string name)
		{
			if (_mutex == null)
			{
				_mutex = new Mutex(false, name);
			}
		}
		
		public void Lock()
		{
			_mutex.WaitOne();
		}
		public void Unlock()
		{
			_mutex.ReleaseMutex();
		}
		private static Mutex _mutex;
	}

}
