/*
 * Holds string constants for message-center log events: one common key, and five event names whose
 * values are the constant names without the trailing Event.
 */
namespace MobileComponents.SharedConstants
{
    public class MessageCenterConstants
    {
        public const string MessageCenterLogEventsCommonKey = "MobileComponentsLogEvent";
        public const string CardViewClickedEvent = "CardViewClicked";
        public const string ApplyingScaleEffectEvent = "ApplyingScaleEffect";
        public const string TappedEventInvokedEvent = "TappedEventInvoked";
        public const string CommandExecuteInvokedEvent = "CommandExecuteInvoked";
        public const string ExceptionOccuredEvent = "ExceptionOccured";
    }
}
