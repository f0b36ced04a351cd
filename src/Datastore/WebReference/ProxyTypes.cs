/*
 * Only the completed-event argument classes here have behaviour: each stores one result and hands
 * it out only after the base class checks for an error or cancellation. The other types are plain
 * data shapes exchanged with the server. Two base classes carry XmlInclude attributes so
 * XmlSerializer can handle their subclasses through base-typed members. The filter expression
 * types nest into a binary tree of And/Or nodes over value tests.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velneto.RISr2.Datastore.WebReference
{
    // The plain types of the RIS web-service proxy: request/response records, report parameters,
    // filter expressions and the async completed-event arguments of the XxxAsync calls.

    public class WorklistCountRequest
    {
        public string WorkListName { get; set; }
        public decimal section { get; set; }
        public string FilterColumnName { get; set; }
        public object FilterColumnValue { get; set; }
    }

    public class WorklistCountResponse
    {
        /// <summary>
        /// The request this count answers travels back with it. When several requests are counted
        /// in one call, each response can therefore be paired with its worklist.
        /// </summary>
        public WorklistCountRequest WorklistCountRequestForCurrentCount { get; set; }
        public decimal WorklistCount { get; set; }
    }

    public class NotificationCount
    {
        public string Type { get; set; }
        public int Count { get; set; }
    }

    public enum PortalWebPageTypes { PendingPrescriptions, RefillRequests }

    public class SMSERVERVALUES
    {
        public string[] strarUsers;
    }

    // Management report parameters (read from the report by the server, filled in by the prompt dialog).
    public enum MRParameterValueType
    {
        Number, String, StringArray, Boolean, DateTime, DateTimeRangeExtended, DateTimeRange, Date, DateTimeArray,
        Matrix, Binary, BinaryArray, StringMatrix, None, Int, Long, DateRange, DateRelativeDateRange,
        DateTimeRelativeDateRange, DateTimeExtendedRelativeDateRange, DateTimeDuration, DateTimeDurationIncludingCurrentPeriod
    }

    public enum MRParameterPromptingType { Discrete, Range }

    public enum MRFormatType { PDF, Crv, TXT, RTF, RTF30, Excel, Word, XML }

    /// <summary>
    /// Without these XmlInclude entries, XmlSerializer would throw on an MRDiscreteParameterValue
    /// or MRRangeParameterValue held in an MRParameterValue slot such as MRParameter.Values. Any
    /// further subclass needs its own entry here.
    /// </summary>
    [XmlInclude(typeof(MRDiscreteParameterValue)), XmlInclude(typeof(MRRangeParameterValue))]
    public class MRParameterValue
    {
    }

    public class MRDiscreteParameterValue : MRParameterValue
    {
        public object Value { get; set; }
    }

    public class MRRangeParameterValue : MRParameterValue
    {
        /// <summary>
        /// A range carries both bounds as untyped objects, while a discrete value carries a single
        /// object.
        /// </summary>
        public object StartValue { get; set; }
        public object EndValue { get; set; }
    }

    public class MRParameter
    {
        public string Name { get; set; }
        public string PromptText { get; set; }
        public MRParameterValueType ValueType { get; set; }
        public MRParameterPromptingType PromptingType { get; set; }
        public bool AllowMultipleValues { get; set; }
        public MRParameterValue[] AvailableValues { get; set; }
        public MRParameterValue[] Values { get; set; }
    }

    // Filter expressions sent to the worklist services.
    [XmlInclude(typeof(ValueBoolExpression)), XmlInclude(typeof(MultiBoolExpression))]
    public abstract class BaseBoolExpression
    {
    }

    public enum ValComparisonType { NoConstraint, MatchNone }

    public enum BoolComparisonType { And, Or }

    public class ValueBoolExpression : BaseBoolExpression
    {
        public string ValName { get; set; }
        public ValComparisonType Comparison { get; set; }
        public bool StringCaseInvariant { get; set; }
        public object Val { get; set; }
    }

    /// <summary>
    /// Joins two subexpressions with CompType. Because E1 and E2 are base-typed, either can be
    /// another MultiBoolExpression. For example, (A And B) Or C is an Or node whose E1 is an And
    /// node over A and B and whose E2 is the value test C.
    /// </summary>
    public class MultiBoolExpression : BaseBoolExpression
    {
        public BaseBoolExpression E1 { get; set; }
        public BaseBoolExpression E2 { get; set; }
        public BoolComparisonType CompType { get; set; }
    }

    /// <summary>
    /// Each handler receives the completed-event class of the same name below.
    /// </summary>
    public delegate void getSiteWorklistsCountCompletedEventHandler(object sender, getSiteWorklistsCountCompletedEventArgs e);
    public delegate void GetDrFirstNotificationsCountCompletedEventHandler(object sender, GetDrFirstNotificationsCountCompletedEventArgs e);
    public delegate void GetDrFirstPortalWebPageCompletedEventHandler(object sender, GetDrFirstPortalWebPageCompletedEventArgs e);

    public class getSiteWorklistsCountCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly WorklistCountResponse[] results;
        /// <summary>
        /// The constructor is internal, so only code in this assembly builds these. The base
        /// constructor keeps the error, the cancellation flag and the user state.
        /// </summary>
        internal getSiteWorklistsCountCompletedEventArgs(WorklistCountResponse[] results, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary throws a TargetInvocationException wrapping Error when the
        /// call failed, and an InvalidOperationException when it was cancelled. A handler should
        /// therefore test Error and Cancelled before reading Result.
        /// </summary>
        public WorklistCountResponse[] Result { get { RaiseExceptionIfNecessary(); return results; } }
    }

    public class GetDrFirstNotificationsCountCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly NotificationCount[] results;
        internal GetDrFirstNotificationsCountCompletedEventArgs(NotificationCount[] results, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Guarded the same way as the worklist count Result.
        /// </summary>
        public NotificationCount[] Result { get { RaiseExceptionIfNecessary(); return results; } }
    }

    public class GetDrFirstPortalWebPageCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly string result;
        internal GetDrFirstPortalWebPageCompletedEventArgs(string result, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) { this.result = result; }
        /// <summary>
        /// Same guard; the page comes back as a single string.
        /// </summary>
        public string Result { get { RaiseExceptionIfNecessary(); return result; } }
    }
}
