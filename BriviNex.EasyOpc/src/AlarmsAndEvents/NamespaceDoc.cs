namespace BriviNex.EasyOpc.AlarmsAndEvents
{
/// <summary>
/// This namespace contains EasyOPC.NET types defined for the Alarms &amp; Events, as opposed to Data Access.
/// </summary>
/// <remarks>
/// <para>The Alarms &amp; Events operation model provides services especially related to retrieving information about Alarms and Events (hence the name).
/// These types are a subset of EasyOPC.NET used in an operation model that is described below.</para>
///
///<para>Backward compatibility of the operation model API (members are added over time;
/// older members remain in the next version; members are not deleted in the next version;
/// parameters are not added or removed over time; similarly for enumeration choices; etc.)
/// is maintained as much as possible.</para>
/// </remarks>
[System.Runtime.CompilerServices.CompilerGenerated()]
class NamespaceDoc
{
}
}
