using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace App.Configuration
{
    /// <summary>
    /// Tracks the state of a set of application components.
    /// </summary>
    sealed partial class ItemSet
    {
        #region Private

        private ChangeHandler changeHandlers;

        private readonly TrayController controller;
        private readonly XmlNodeBase node;

        private SettingsHolder settings;

        private MessageDialogs.HandlerState state;
        #endregion // Private

        #region Constructor

        /// <summary>
        /// Create a new component set.
        /// </summary>
        /// <param name="trayController">The owning tray controller.</param>
        /// <param name="repository">The node describing the components.</param>
        /// <param name="queue">The queue that processes this set.</param>
        internal ItemSet(TrayController trayController, XmlNodeBase repository, WorkQueue queue)
        {
            state = new MessageDialogs.HandlerState();
            state.Text = string.Empty;
            controller = trayController;
            node = repository;
            state.Payload = queue;
        }

        #endregion // Constructor

        #region Internal Properties

        /// <summary>
        /// Gets the node describing the components.
        /// </summary>
        internal XmlNodeBase GetRepository()
        {
            return node;
        }

        /// <summary>
        /// Gets the settings holder.
        /// </summary>
        internal SettingsHolder GetOwner()
        {
            return settings;
        }

        /// <summary>
        /// Gets the current state.
        /// </summary>
        internal ItemKind GetStatus()
        {
            return state.Context;
        }

        /// <summary>
        /// Gets the current status text.
        /// </summary>
        internal string GetName2()
        {
            return state.Text;
        }

        /// <summary>
        /// Gets the display name stored in the user settings.
        /// </summary>
        internal string GetDisplayName()
        {
            // The node title is the settings key, so sets sharing a title share one display name.
            return UserSettings2.Instance.GetSetting(node.GetTitle());
        }

        /// <summary>
        /// Stores the display name in the user settings.
        /// </summary>
        /// <param name="name">The display name.</param>
        internal void SaveName(string name)
        {
            UserSettings2.Instance.SetSetting(node.GetTitle(), name);
            // Saves immediately, so every rename writes the settings store.
            UserSettings2.Instance.Save();
        }

        /// <summary>
        /// Gets the components whose version is at least the current version.
        /// </summary>
        internal ComponentVersion[] GetItems()
        {
            // The filtered list is built once and cached in the state; SetKind(ItemKind.None)
            // clears it so the next call rebuilds it from the node.
            if (state.Items == null)
            {
                List<ComponentVersion> items = new List<ComponentVersion>();
                Version currentVersion = node.GetVersion();
                ComponentVersion[] children = node.GetChildren();
                // With no current version or no children the cache holds an empty array, not null,
                // so later calls return it without rescanning.
                if (currentVersion != null && children != null)
                {
                    foreach (ComponentVersion child in children)
                    {
                        // Keeps the current version itself and anything newer; e.g. with current
                        // 2.0, children 1.5, 2.0 and 2.1 give 2.0 and 2.1.
                        if (child.Version() >= currentVersion)
                            items.Add(child);
                    }
                }
                state.Items = items.ToArray();
            }

            return state.Items;
        }

        internal bool GetEnabled()
        {
            return state.IsBound;
        }

        internal void SetEnabled(bool value)
        {
            state.IsBound = value;
        }

        /// <summary>
        /// Gets whether there is a component version different from the current one.
        /// </summary>
        internal bool HasSingleItem()
        {
            // Two or more entries always include one that differs from the current version,
            // because every entry is at least the current version.
            if (GetItems().Length > 1)
                return true;
            if (GetItems().Length == 1)
                return GetItems()[0].Version() != node.GetVersion();
            return false;
        }

        /// <summary>
        /// Gets whether the set is in a state that allows closing.
        /// </summary>
        internal bool CanClose()
        {
            switch (GetStatus())
            {
                case ItemKind.Available:
                case ItemKind.Queued:
                case ItemKind.Ready:
                    return true;
                default:
                    return false;
            }
        }

        #endregion // Internal Properties

        #region Public Operations

        /// <summary>
        /// Adds a handler to Changed without a lock: the combined delegate is swapped in only if
        /// the field still holds the value it was built from, otherwise the loop retries with the
        /// newer value, so concurrent adds are not lost.
        /// </summary>
        public void AddChanged(EventHandler value)
        {
            EventHandler handlers = state.PrimaryHandler;
            EventHandler previous;
            do
            {
                previous = handlers;
                EventHandler newHandlers = (EventHandler)Delegate.Combine(previous, value);
                handlers = Interlocked.CompareExchange(ref state.PrimaryHandler, newHandlers, previous);
            } while (handlers != previous);
        }

        public void RemoveChanged(EventHandler value)
        {
            EventHandler handlers = state.PrimaryHandler;
            EventHandler previous;
            do
            {
                previous = handlers;
                EventHandler newHandlers = (EventHandler)Delegate.Remove(previous, value);
                handlers = Interlocked.CompareExchange(ref state.PrimaryHandler, newHandlers, previous);
            } while (handlers != previous);
        }

        /// <summary>
        /// Builds the result for the current state.
        /// </summary>
        internal ItemFlags BuildResult()
        {
            // A set in None loads its items and still returns the default flags; only a Queued set
            // produces a real result.
            ItemKind kind = GetStatus();
            if (kind == ItemKind.None)
            {
                LoadItems();
            }
            else if (kind == ItemKind.Queued)
            {
                return CreateResult();
            }

            return default(ItemFlags);
        }

        /// <summary>
        /// Resets the state and queues the set for processing.
        /// </summary>
        internal void Reset()
        {
            // Clearing the state also drops the cached items and settings before the set is handed
            // to the queue again.
            SetKind(ItemKind.None);
            state.Payload.Enqueue(this);
        }

        /// <summary>
        /// Queues an available set for processing.
        /// </summary>
        internal void Activate()
        {
            // Only an Available set is queued, so calling this again while it is Queued does not
            // enqueue it twice.
            if (GetStatus() == ItemKind.Available)
            {
                SetKind(ItemKind.Queued);
                state.Payload.Enqueue(this);
            }
        }

        /// <summary>
        /// Checks whether the named lock of the application already exists.
        /// </summary>
        internal bool TryAcquireLock()
        {
            // The node path is used as the name of a system-wide mutex; an empty path means there
            // is nothing to look for.
            string name = node.GetPath();
            if (string.IsNullOrEmpty(name))
                return false;

            try
            {
                // Opening succeeds only if another process created the mutex; it is never waited
                // on, and the handle is released at once.
                using (Mutex mutex = Mutex.OpenExisting(name))
                {
                    return true;
                }
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion // Public Operations

        #region Internal Operations

        /// <summary>
        /// Checks for an update of a set in None: the update document is read from the server named
        /// in the config file of the entry's folder, the file FileCopyJob opens for the update. The
        /// result is kept for CreateResult; its title becomes the text, and the set ends Available
        /// when there is a newer version, Ready when there is none, and Blocked when the check fails
        /// (with its message) or the entry has no folder (nothing installed, nothing to check).
        /// </summary>
        private void LoadItems()
        {
            try
            {
                if (node.GetSource() == null)
                {
                    SetKind(ItemKind.Blocked);
                    return;
                }

                XmlConfigFile config = new XmlConfigFile(null, node.GetSource());
                settings = new ValueReader().CreateResult(config.Description, null, node.GetVersion(), node.GetVersion(), null);
            }
            catch (Exception ex)
            {
                SetText(ex.Message);
                SetKind(ItemKind.Blocked);
                return;
            }

            SetText(settings.Title);
            switch (settings.Source)
            {
                case LoadOption.Primary:
                    SetKind(ItemKind.Available);
                    break;
                case LoadOption.None:
                    SetKind(ItemKind.Ready);
                    break;
                default:
                    SetKind(ItemKind.Blocked);
                    break;
            }
        }

        /// <summary>
        /// Runs the update of a Queued set with the result LoadItems kept, on the queue's thread:
        /// FileCopyJob opens the config file in the entry's folder, its status and detail texts
        /// become the set's text, and its result message sets Ready or Blocked; an exception out of
        /// the run sets Blocked with its message. A result that asks for at least the download
        /// version runs the installer instead of the update.
        /// </summary>
        private ItemFlags CreateResult()
        {
            using (FileCopyJob job = new FileCopyJob())
            {
                job.Arguments = node.GetSource();
                job.StatusChanged += SetStatusText;
                job.DetailChanged += SetFormattedText;
                job.ErrorOccurred += OnMessageReceived;
                try
                {
                    job.Run(settings.Info, settings.IsReadOnly);
                }
                catch (Exception ex)
                {
                    SetText(ex.Message);
                    SetKind(ItemKind.Blocked);
                }
            }

            return ItemFlags.None;
        }

        private void SetStatusText(string text)
        {
            SetText(text);
        }

        private void SetFormattedText(string text)
        {
            SetText(string.Format(ResourceStrings2.ResourceText10(), text));
        }

        private void OnMessageReceived(object sender, MessageEventArgs e)
        {
            // Only the two listed modes change the state; any other value leaves it as it is.
            switch (e.Message.IsReadOnly)
            {
                case AccessMode.ReadOnly:
                    SetKind(ItemKind.Blocked);
                    break;
                case AccessMode.ReadWrite:
                    SetKind(ItemKind.Ready);
                    break;
            }
        }

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="newKind">The new state.</param>
        private void SetKind(ItemKind newKind)
        {
            state.Context = newKind;
            // Returning to None discards everything derived from the previous run so it is
            // recomputed.
            if (newKind == ItemKind.None)
            {
                state.Items = null;
                settings = null;
            }

            RaiseChanged();
        }

        private void SetText(string text)
        {
            state.Text = text;
            RaiseChanged();
        }

        private void RaiseChanged()
        {
            // Reading the field once into a local means a concurrent change to the handlers
            // between the null check and the call cannot cause a null invocation.
            EventHandler handlers = state.PrimaryHandler;

            if (handlers != null) handlers(this, EventArgs.Empty);
        }

        #endregion // Internal Operations

        internal static string LookupString(int key, int unused1, int unused2) => HiddenText.Get(key);

        [System.Security.SecuritySafeCritical]
        internal static int GetNodeCount(XmlNodeList list, int unused1, char unused2)
        {
            return list.Count;
        }

        [System.Security.SecuritySafeCritical]
        internal static IEnumerator GetNodeEnumerator(XmlNodeList list, int unused1, char unused2)
        {
            return list.GetEnumerator();
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetColumnText(ColumnHeader column, string text, int unused1, char unused2)
        {
            column.Text = text;
        }

        [System.Security.SecuritySafeCritical]
        internal static void SetIfModifiedSince(HttpWebRequest request, DateTime value, int unused1, char unused2)
        {
            request.IfModifiedSince = value;
        }
    }
}
