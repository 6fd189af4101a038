/*
 * Three plain data records with no change notices. AnalyticsModel carries an action, a category,
 * string properties, an optional exception, a user and a view. Binnacle carries a dated event
 * description per service code and source. Counter carries an action and its value per service
 * type and resource.
 */
using System;
using System.Collections.Generic;

namespace Alteza.Mobile.Model.Analytics
{
    public class AnalyticsModel
    {
       
        //
        // Summary:
        //     Gets or sets the action type.
        public string Action { get; set; }
        //
        // Summary:
        //     Gets or sets the category.
        public string Category { get; set; }
        //
        // Summary:
        //     Gets or sets the properties.
        public Dictionary<string, string> Data { get; set; }
        //
        // Summary:
        //     Gets or sets the exception.
        public Exception Exception { get; set; }
        //
        // Summary:
        //     Gets or sets the user name.
        public string UserName { get; set; }
        //
        // Summary:
        //     Gets or sets the view name.
        public string ViewName { get; set; }
    }
    /// <summary>
    /// Date is a non-nullable DateTime, so an entry whose Date is never set carries
    /// DateTime.MinValue.
    /// </summary>
    public class Binnacle
    {
        public DateTime Date { get; set; }
        public string EventDescription { get; set; }
        public string ServiceCode { get; set; }
        public string Source { get; set; }
        public string UserName { get; set; }
    }
    /// <summary>
    /// CounterValue is text, so it must be parsed before any arithmetic.
    /// </summary>
    public class Counter
    {
        public string Action { get; set; }
        public string CounterValue { get; set; }
        public string ServiceType { get; set; }
        public string UrlResource { get; set; }
    }
}
