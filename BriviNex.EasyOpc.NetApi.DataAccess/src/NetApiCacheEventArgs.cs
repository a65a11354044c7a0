/*
 * Collects item-changed event arguments, each with an optional callback, and delivers them in the
 * order they were added. Add appends to two parallel lists, and RaiseMessages replays them,
 * running a message's own callback first when one is present and then the shared raise action.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.NetApi.DataAccess
{
    internal class NetApiCacheEventArgs
    {
        [NotNull]
        private readonly List<EasyDAItemChangedEventArgs> _messages =
            new List<EasyDAItemChangedEventArgs>();

        [NotNull]
        private readonly List<EasyDAItemChangedEventHandler> _callBacks =
            new List<EasyDAItemChangedEventHandler>();

        public void Add(
            [NotNull] EasyDAItemChangedEventArgs easyDAItemChangedEventArgs,
            [CanBeNull] EasyDAItemChangedEventHandler callback)
        {
            _messages.Add(easyDAItemChangedEventArgs);
            // Stored even when null so that each index in this list stays paired with the same
            // index in _messages, which RaiseMessages relies on.
            _callBacks.Add(callback);
        }

        public void RaiseMessages(
            [NotNull] object sender,
            [NotNull] System.Action<object, EasyDAItemChangedEventArgs> raiseAction)
        {
            if (_messages.Any())
            {
                for (int i = 0; i < _messages.Count; i++)
                {
                    EasyDAItemChangedEventHandler callback = _callBacks[i];
                    EasyDAItemChangedEventArgs e = _messages[i];
                    if (callback != null)
                    {
                        callback(sender, e);
                    }
                    // Runs for every message whether or not a callback ran, so a change can be
                    // delivered twice.
                    raiseAction(sender, e);
                }
            }
        }
    }
}
