/*
 * Drives a PLC handshake for one device group. It watches two PLC signals, Start (client handle 1)
 * and Request (client handle 2), through the subgroup's DataChanged event, and raises
 * DeviceActionComplete when both are on together. In the other direction, ReceiveON and ReceiveOFF
 * asynchronously write "1" or "0" to the items with client handles 3 and 4. Each write is tagged
 * with a transaction id so the shared AsyncWriteComplete callback can tell the two apart.
 * Per-direction busy flags and countdown objects block overlapping writes and reissue a write that
 * fails or whose countdown elapses, while GetRequestOFF and GetStartOFF let a caller wait for a
 * signal to fall back to off.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using System;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Threading.Tasks;
using DriverServiceEx.ReceiveEvent;
using NorteFen.Log;

namespace NorteFen.Handshake
{
  public class PLCRepuestHandshake : IPLCRepuestHandshake, IDisposable
  {

    /// <summary>
    /// There is one countdown per write direction. Each is started when its write is issued and
    /// stopped when the write succeeds or fails; on elapse it reissues the same write.
    /// </summary>
    Dountdown ReceiveONdd, ReceiveOFFdd;
    private ArrayList arrLog = new ArrayList();
    /// <summary>
    /// These are the busy guards for the two writes: true means a new ReceiveON or ReceiveOFF call
    /// may proceed. They are cleared when a write is launched and set again on completion, failure,
    /// countdown elapse or Dispose.
    /// </summary>
    private bool isReceiveON = true;
    private bool isReceiveOFF = true;
    /// <summary>
    /// Group supplies the Name used in every log line and the TransactionID that tags writes.
    /// SubGroup is the live subscription that reports data changes and write results and holds the
    /// items that are written.
    /// </summary>
    Group<Item> Group;
    ISubGroup SubGroup;

    public event DeviceActionEventArgs DeviceActionComplete;

    public event DeviceActionEventArgs RequestOFFComplete;

    public event DeviceActionEventArgs StartOFFComplete;

    public event DeviceActionEventArgs ReceiveONComplete;

    public event DeviceActionEventArgs ReceiveOFFComplete;

    /// <summary>
    /// 构造器
    /// </summary>
    public PLCRepuestHandshake(ISubServer SubServer, DriverServiceEx.Device.Channel<Group<Item>> Channel, string GroupName)
    {
      try
      {
        // Looks up the group by name among the channel's items; if nothing matches, Group stays
        // null.
        this.Group = Channel.ListItems.Where(n => n.Name == GroupName).FirstOrDefault();

        this.SubGroup = SubServer.CreateGroup(Channel, GroupName);

        if (this.SubGroup != null)
        {
          // The handlers are attached only when a subgroup was actually created.
          this.SubGroup.AsyncWriteComplete += OPCGroup_AsyncWriteComplete;

          this.SubGroup.DataChanged += SubGroup_DataChanged;
        }

        // Both countdowns are built with 90 and wired to their elapse handlers, which retry the
        // matching write.
        ReceiveONdd = new Dountdown(90);
        ReceiveONdd.TimeElapsedComplete += ReceiveONdd_TimeElapsedComplete;
        ReceiveOFFdd = new Dountdown(90);
        ReceiveOFFdd.TimeElapsedComplete += ReceiveOFFdd_TimeElapsedComplete;
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// Builds the subscription from an already resolved group; the rest of the setup matches the
    /// name-based constructor.
    /// </summary>
    public PLCRepuestHandshake(ISubServer SubServer, Group<Item> Group)
    {
      this.Group = Group;
      try
      {
        this.SubGroup = SubServer.CreateGroup(Group);

        if (this.SubGroup != null)
        {
          this.SubGroup.AsyncWriteComplete += OPCGroup_AsyncWriteComplete;

          this.SubGroup.DataChanged += SubGroup_DataChanged;
        }

        ReceiveONdd = new Dountdown(90);
        ReceiveONdd.TimeElapsedComplete += ReceiveONdd_TimeElapsedComplete;
        ReceiveOFFdd = new Dountdown(90);
        ReceiveOFFdd.TimeElapsedComplete += ReceiveOFFdd_TimeElapsedComplete;
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// 发送PLC接收完成ON
    /// </summary>
    public void ReceiveON()
    {
      Task task;
      try
      {
        // A call made while an ON write is still pending returns without doing anything.
        if (!isReceiveON)
        {
          return;
        }
        // The guard is cleared here, before the task is queued, so a second call arriving before
        // the task runs is also rejected.
        isReceiveON = false;
        task = new Task(() =>//task只是个任务，需要Start才能执行（也可以不Start，直接用RunSynchronously，同步方法）。  
        {
          try
          {
            arrLog = new ArrayList();
            arrLog.Add(Group.Name + string.Format("=>Write {0} 开始", "Receive Complete ON"));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
            //PLC->Receive Complete
            isReceiveON = false;

            // The countdown starts before the write, so that if no completion arrives,
            // ReceiveONdd_TimeElapsedComplete reissues the write.
            ReceiveONdd.Start();

            // Handles 3 and 4 are the outgoing receive-complete points; both are set to "1" and
            // sent in one batch.
            var WriteModel = this.SubGroup.DeviceGroup.ListItems.Where(c => c.ClientHandle == 3 || c.ClientHandle == 4).ToArray();

            WriteModel.ToList().ForEach(v => v.Value = "1");

            // The handle TransactionID + 1 marks this as the ON write, and
            // OPCGroup_AsyncWriteComplete compares against it to route the result.
            this.SubGroup.AsyncWrite(WriteModel.ToArray(), Group.TransactionID + 1);
            arrLog = new ArrayList();
            arrLog.Add(Group.Name + string.Format("=>Write {0} 结束", "Receive Complete ON"));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }
          catch (Exception e)
          {
            arrLog = new ArrayList();
            arrLog.Add(Group.Name + string.Format("=>Write {0} 发生错误，可能超时", "Receive Complete ON"));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
            // Reopening the guard lets a later call retry the write.
            isReceiveON = true;
            Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error);
          }
        });

        // The work runs on the thread pool, so ReceiveON returns before the write is issued.
        task.Start();
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// 发送PLC接收完成OFF
    /// </summary>
    public void ReceiveOFF()
    {
      Task task;
      try
      {
        if (!isReceiveOFF)
        {
          return;
        }
        isReceiveOFF = false;
        task = new Task(() =>//task只是个任务，需要Start才能执行（也可以不Start，直接用RunSynchronously，同步方法）。  
        {
          try
          {
            arrLog = new ArrayList();
            arrLog.Add(Group.Name + string.Format("=>Write {0} 开始", "Receive Complete OFF"));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
            //PLC->Receive Complete
            isReceiveOFF = false;

            ReceiveOFFdd.Start();

            var WriteModel = this.SubGroup.DeviceGroup.ListItems.Where(c => c.ClientHandle == 3 || c.ClientHandle == 4).ToArray();

            // These are the same two points as in ReceiveON, now reset to "0".
            WriteModel.ToList().ForEach(v => v.Value = "0");

            // The write is tagged with the plain TransactionID; the callback treats any non-null
            // handle other than TransactionID + 1 as the OFF write.
            this.SubGroup.AsyncWrite(WriteModel.ToArray(), Group.TransactionID);
            arrLog = new ArrayList();
            arrLog.Add(Group.Name + string.Format("=>Write {0} 结束", "Receive Complete OFF"));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);

          }
          catch (Exception e)
          {
            arrLog = new ArrayList();
            arrLog.Add(Group.Name + string.Format("=>Write {0} 发生错误，可能超时", "Receive Complete OFF"));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
            isReceiveOFF = true;
            Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error);
          }
        });

        task.Start();
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// 批量异步写入PLC监控点回调
    /// </summary>
    private void OPCGroup_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
    {
      try
      {
        // The batch counts as successful only when no item reports a false ResultID, so an empty
        // batch also counts as success.
        if (ItemValues.Where(e => !e.ResultID).Count() == 0)// 批量异步写入成功
        {
          arrLog = new ArrayList();
          arrLog.Add(Group.Name + "=>Write Receive、Complete Complete");
          Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          if (requestHandle != null)
          {
            // Handles are compared as text. For example, with TransactionID 10, handle 11
            // completes the ON write and any other non-null handle, such as 10, completes the OFF
            // write.
            if (requestHandle.ToString() == (Group.TransactionID + 1).ToString())
            {
              ReceiveONdd.Stop();
              isReceiveON = true;
              if (ReceiveONComplete != null)
              {
                ReceiveONComplete("0");
              }
            }
            else
            {
              ReceiveOFFdd.Stop();
              isReceiveOFF = true;
              if (ReceiveOFFComplete != null)
              {
                ReceiveOFFComplete("0");
              }
            }
          }
          else
          {
            // Without a handle the direction is unknown, so both guards are reopened and no
            // completion event is raised.
            isReceiveON = true;
            isReceiveOFF = true;
          }
        }
        else// 批量异步写入失败
        {
          arrLog = new ArrayList();
          arrLog.Add(Group.Name + "=>Write Receive、Complete  Failed");
          Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          if (requestHandle != null)
          {
            if (requestHandle.ToString() == (Group.TransactionID + 1).ToString())
            {
              // On failure the countdown is stopped and the same write is reissued at once. The
              // flag is reset first so the ReceiveON guard lets the retry through.
              ReceiveONdd.Stop();
              isReceiveON = true;
              ReceiveON();
            }
            else
            {
              // The OFF branch mirrors the ON retry: the countdown is stopped, the guard is
              // reopened and the "0" write is issued again.
              ReceiveOFFdd.Stop();
              isReceiveOFF = true;
              ReceiveOFF();
            }
          }
          else
          {
            isReceiveON = true;
            isReceiveOFF = true;
          }
        }
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// 等待ReceiveOFF倒计时超时
    /// </summary>
    private void ReceiveOFFdd_TimeElapsedComplete(object ActionEventArgs)
    {
      try
      {
        // The guard is reopened so the OFF write can be repeated. Since ReceiveOFF restarts the
        // countdown, this cycle continues until a completion stops it.
        isReceiveOFF = true;
        ReceiveOFF();
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// 等待ReceiveON倒计时超时
    /// </summary>
    private void ReceiveONdd_TimeElapsedComplete(object ActionEventArgs)
    {
      try
      {
        // The guard is reopened so the ON write can be repeated; the cycle continues until a
        // completion stops the countdown.
        isReceiveON = true;
        ReceiveON();
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// 监控点值改变
    /// </summary>
    private void SubGroup_DataChanged(Item[] ItemValues, object requestHandle)
    {
      try
      {
        // Each reported item is handled on its own. Items with a false ResultID are only logged by
        // client handle, and handles other than 1 and 2 are ignored.
        for (int c = 0; c < ItemValues.Length; c++)
        {
          if (ItemValues[c].ResultID)
          {
            switch (ItemValues[c].ClientHandle)
            {
              case 1:
                // Assigning through the property rather than the field runs the change logging,
                // the StartOFFComplete check and the handshake evaluation.
                Start = ItemValues[c].BooleanValue;
                arrLog = new ArrayList();
                arrLog.Add(string.Format("{0}=>Start 值改变为：{1}", Group.Name, ItemValues[c].BooleanValue.ToString()));
                Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
                break;
              case 2:
                Request = ItemValues[c].BooleanValue;
                arrLog = new ArrayList();
                arrLog.Add(string.Format("{0}=>Request 值改变为：{1}", Group.Name, ItemValues[c].BooleanValue.ToString()));
                Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
                break;
            }
          }
          else
          {
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}值改变时有异常", ItemValues[c].ClientHandle));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }
        }
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    #region 字段
    /// <summary>
    /// 开始信号
    /// </summary>
    private bool _Start = false;
    /// <summary>
    /// 请求信号
    /// </summary>
    private bool _Request = false;
    /// <summary>
    /// 握手变化
    /// </summary>
    private bool _HandshakeChange = false;
    /// <summary>
    /// 是否归位
    /// </summary>
    private bool RequestOFFBack = false;
    /// <summary>
    /// 是否归位
    /// </summary>
    private bool StartOFFBack = false;
    #endregion

    #region 属性

    public bool Start
    {
      get
      {
        return _Start;
      }
      set
      {
        // A repeated report of the same value is ignored, so logging and events fire only on a
        // real change.
        if (_Start != value)
        {
          _Start = value;
          if (value)
          {
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}=>Start ON", Group.Name));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }
          else
          {
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}=>Start OFF", Group.Name));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }

          // On the falling edge this completes a pending GetStartOFF wait; the flag is cleared
          // even when no handler is attached.
          if (StartOFFBack && !value)
          {
            StartOFFBack = false;
            if (StartOFFComplete != null)
            {
              StartOFFComplete("0");
              arrLog = new ArrayList();
              arrLog.Add(string.Format("{0}=>Start OFF Complete", Group.Name));
              Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
            }
          }

          arrLog = new ArrayList();
          arrLog.Add(string.Format("{0}=>Start 值改变为：{1}", Group.Name, value));
          Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          // Passes the new level to HandshakeChange, which checks both signals itself.
          HandshakeChange = value;
        }
      }
    }

    public bool Request
    {
      get
      {
        return _Request;
      }
      set
      {
        if (_Request != value)
        {
          _Request = value;
          if (value)
          {
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}=>Request ON", Group.Name));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }
          else
          {
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}=>Request OFF", Group.Name));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }

          // This is the Request-side counterpart of the StartOFFBack check and completes a pending
          // GetRequestOFF wait.
          if (RequestOFFBack && !value)
          {
            RequestOFFBack = false;
            if (RequestOFFComplete != null)
            {
              RequestOFFComplete("0");
              arrLog = new ArrayList();
              arrLog.Add(string.Format("{0}=>Request OFF Complete", Group.Name));
              Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
            }
          }

          arrLog = new ArrayList();
          arrLog.Add(string.Format("{0}=>Request 值改变为：{1}", Group.Name, value));
          Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          HandshakeChange = value;
        }
      }
    }

    /// <summary>
    /// Tracks whether Start and Request are on together; the assigned value only has to differ from
    /// the stored one to trigger an evaluation. Example: Request turning on first passes true while
    /// Start is off, so the stored value stays false. Start turning on next passes true, both are
    /// on, the stored value becomes true and DeviceActionComplete is raised. Either signal falling
    /// later stores false.
    /// </summary>
    private bool HandshakeChange
    {
      get
      {
        return _HandshakeChange;
      }

      set
      {
        if (_HandshakeChange != value)
        {
          // Only the current state of both signals decides the new stored value.
          if (_Start && _Request)
          {
            _HandshakeChange = true;
            if (DeviceActionComplete != null)
            {
              // The event is raised on a BackgroundWorker, so the setter returns without waiting
              // for the handlers to finish.
              using (BackgroundWorker bg = new BackgroundWorker())
              {
                bg.DoWork += new DoWorkEventHandler(delegate (object send, DoWorkEventArgs args)
                {
                  try
                  {
                    // Exceptions thrown by handlers are logged here.
                    DeviceActionComplete("0");
                  }
                  catch (Exception e)
                  {
                    Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error);
                  }
                });

                bg.RunWorkerCompleted += (RunWorkerCompletedEventHandler)delegate (object send, RunWorkerCompletedEventArgs args)
                {
                  bg.Dispose();
                };
                bg.RunWorkerAsync();
              }
            }
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}=>Start Request 同时 ON Complete", Group.Name));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }
          else if (!_Start && !_Request)
          {
            _HandshakeChange = false;
            arrLog = new ArrayList();
            arrLog.Add(string.Format("{0}=>Start Request 同时 OFF Complete", Group.Name));
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
          }
          else
          {
            // With exactly one signal on, there is no combined edge; the stored state is simply
            // cleared.
            _HandshakeChange = false;
          }
        }
      }
    }
    #endregion

    #region 方法

    /// <summary>
    /// 要求请求OFF
    /// </summary>
    public void GetRequestOFF()
    {
      // If Request is still on, the wait is armed and later completed by the Request setter. If
      // Request is already off, RequestOFFComplete is raised at once.
      if (Request)
      {
        RequestOFFBack = true;
      }
      else
      {
        RequestOFFBack = false;
        if (RequestOFFComplete != null)
        {
          RequestOFFComplete("0");
          arrLog = new ArrayList();
          arrLog.Add(string.Format("{0}=>Request OFF Complete", Group.Name));
          Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
        }
      }
    }

    /// <summary>
    /// 要求开始OFF
    /// </summary>
    public void GetStartOFF()
    {
      // Works the same way as GetRequestOFF, but for the Start signal and StartOFFComplete.
      if (Start)
      {
        StartOFFBack = true;
      }
      else
      {
        StartOFFBack = false;
        if (StartOFFComplete != null)
        {
          StartOFFComplete("0");
          arrLog = new ArrayList();
          arrLog.Add(string.Format("{0}=>Start OFF Complete", Group.Name));
          Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Group.Name);
        }
      }
    }

    /// <summary>
    /// 刷新当前监控点
    /// </summary>
    public void Refresh()
    {
      try
      {
        if (SubGroup != null)
        {
        }
      }
      catch (Exception e)
      {
        Log.Log.GetIns().WriteErrorLog(e, Log.Log.LogType.Error, Group.Name);
      }
    }

    /// <summary>
    /// Dispose detaches the group's handlers, stops the countdowns and resets the state flags.
    /// </summary>
    public void Dispose()
    {
      if (SubGroup != null)
      {
        SubGroup.AsyncWriteComplete -= OPCGroup_AsyncWriteComplete;
        SubGroup.DataChanged -= SubGroup_DataChanged;
      }
      ReceiveONdd.Stop();
      ReceiveOFFdd.Stop();
      _Start = false;
      _Request = false;
      _HandshakeChange = false;
      RequestOFFBack = false;
      StartOFFBack = false;
      isReceiveON = true;
      isReceiveOFF = true;
    }
    #endregion
  }
}
