// Stand-in for the mobile plug-in's event object, which DataEventHandlerFunction carries; no
// script reads a member of it.
public class CEvent {
}
