/*
 * Checks the typed message bus: a handler subscribed for one message type receives only dispatches
 * made under that type, and once unsubscribed it receives nothing more.
 */
using System.Collections.Generic;
using DalvarenMessageEvents;
using Xunit;

namespace VELVOTO.Tests
{
    public class DalvarenMessageTests
    {
        [Fact]
        public void SubscriberGetsItsTypeOnlyAndNothingAfterUnsubscribing()
        {
            var received = new List<DalvarenMessage>();
            System.Action<DalvarenMessage> handler = received.Add;
            DalvarenMessage.Subscribe<TutorialMessages>(handler);

            var tutorial = new TutorialMessages.CharacterChanged();
            DalvarenMessage.Dispatch<TutorialMessages>(tutorial);
            // Dispatching without naming TutorialMessages does not reach this handler, so only the
            // explicitly typed dispatch above is recorded.
            DalvarenMessage.Dispatch(new TutorialMessages.CharacterChanged());
            DalvarenMessage.Dispatch(new TimeScaleModifiedEvent(true));
            Assert.Equal(new DalvarenMessage[] { tutorial }, received);

            DalvarenMessage.Unsubscribe<TutorialMessages>(handler);
            DalvarenMessage.Dispatch<TutorialMessages>(new TutorialMessages.CharacterChanged());
            // The list still holds its one item because the dispatch after Unsubscribe reached no
            // handler.
            Assert.Single(received);
        }
    }
}
