/*
 * Holds per-session appointment, acknowledgement and recording switches, a table of call results
 * keyed by code with optional nested sub-results, and an optional list of visible field names. A
 * static constructor builds one shared default table. Each instance has no table until
 * SetAdditionalCallResults deep-copies the defaults and merges overrides into it. Every query goes
 * through GetCallResult, which returns null for a missing code, so the description, drop and hide
 * queries then fall back to "", false and false. Field names are matched without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenreVan.Data
{
    public class Settings
    {
        /// <summary>
        /// Leaving the call-result table null makes every call-result query report "not found"
        /// until SetAdditionalCallResults has run.
        /// </summary>
        public Settings()
        {
            AllowAppointments = true;
            MaxAppointment = null;
            AllowAppointmentsForAgentOnly = true;
            AllowCallAcknowledgement = true;
            IsBrief = false;
            IsAutoRecord = false;
            AllowStopAutoRecording = true;
            AllowStartRecording = true;
            dctCallResults = null;
        }

        /// <summary>
        /// Runs once, before the first use of the class, so all instances share one default table;
        /// instances receive clones and cannot alter it through their own table.
        /// </summary>
        static Settings()
        {
            InitializeDefaultCallResults();
        }

        public bool AllowAppointments { get; set; }
        public DateTime? MaxAppointment { get; set; }
        public bool AllowAppointmentsForAgentOnly { get; set; }
        public bool AllowCallAcknowledgement { get; set; }
        public bool IsBrief { get; set; }
        public bool IsAutoRecord { get; set; }
        public bool AllowStopAutoRecording { get; set; }
        public bool AllowStartRecording { get; set; }

        /// <summary>
        /// The shared defaults are only read here, cloned entry by entry, and never handed out
        /// directly.
        /// </summary>
        private static Dictionary<int, CallResult> dctDefaultCallResults;
        /// <summary>
        /// This is the per-instance table. It is rebuilt by SetAdditionalCallResults and read by
        /// GetCallResult.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        private Dictionary<int, CallResult> dctCallResults;

        /// <summary>
        /// Returns the live dictionary, not a copy, so edits made through it change later lookups;
        /// it is null before SetAdditionalCallResults.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public Dictionary<int, CallResult> CallResults { get { return dctCallResults; } }

        /// <summary>
        /// Fills codes 0 to 21 with no sub-results and no dropped calls; codes 9, 10, 14, 15 and 16
        /// are marked hidden. Calling it again replaces the shared dictionary with a fresh one.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        protected static void InitializeDefaultCallResults()
        {
            dctDefaultCallResults = new Dictionary<int, CallResult>();
            dctDefaultCallResults.Add(0, new CallResult { description = "Success", dropCall = false, hide = false });
            dctDefaultCallResults.Add(1, new CallResult { description = "No tone", dropCall = false, hide = false });
            dctDefaultCallResults.Add(2, new CallResult { description = "Busy", dropCall = false, hide = false });
            dctDefaultCallResults.Add(3, new CallResult { description = "No answer", dropCall = false, hide = false });
            dctDefaultCallResults.Add(4, new CallResult { description = "Hang up", dropCall = false, hide = false });
            dctDefaultCallResults.Add(5, new CallResult { description = "Answering machine", dropCall = false, hide = false });
            dctDefaultCallResults.Add(6, new CallResult { description = "Person absent", dropCall = false, hide = false });
            dctDefaultCallResults.Add(7, new CallResult { description = "Refused", dropCall = false, hide = false });
            dctDefaultCallResults.Add(8, new CallResult { description = "Wrong address", dropCall = false, hide = false });
            dctDefaultCallResults.Add(9, new CallResult { description = "Appointment", dropCall = false, hide = true });
            dctDefaultCallResults.Add(10, new CallResult { description = "Quota reached", dropCall = false, hide = true });
            dctDefaultCallResults.Add(11, new CallResult { description = "Fax or modem", dropCall = false, hide = false });
            dctDefaultCallResults.Add(12, new CallResult { description = "Duplicate", dropCall = false, hide = false });
            dctDefaultCallResults.Add(13, new CallResult { description = "Not in target", dropCall = false, hide = false });
            dctDefaultCallResults.Add(14, new CallResult { description = "Cannot communicate", dropCall = false, hide = true });
            dctDefaultCallResults.Add(15, new CallResult { description = "Client disconnection", dropCall = false, hide = true });
            dctDefaultCallResults.Add(16, new CallResult { description = "Unknown error", dropCall = false, hide = true });
            dctDefaultCallResults.Add(17, new CallResult { description = "User-defined 1", dropCall = false, hide = false });
            dctDefaultCallResults.Add(18, new CallResult { description = "User-defined 2", dropCall = false, hide = false });
            dctDefaultCallResults.Add(19, new CallResult { description = "User-defined 3", dropCall = false, hide = false });
            dctDefaultCallResults.Add(20, new CallResult { description = "User-defined 4", dropCall = false, hide = false });
            dctDefaultCallResults.Add(21, new CallResult { description = "User-defined 5", dropCall = false, hide = false });
        }

        /// <summary>
        /// Each call starts again from the defaults, so overrides from an earlier call do not build
        /// up. A null argument throws inside the merge after the table has already been reset to
        /// the defaults.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void SetAdditionalCallResults(Dictionary<int, CallResult> dctAdditionalCallResults)
        {
            // Clearing instead of reallocating keeps the same dictionary object, so references
            // obtained earlier from CallResults see the new contents.
            if (dctCallResults == null) dctCallResults = new Dictionary<int,CallResult>();
            else dctCallResults.Clear();

            if (dctDefaultCallResults != null)
            {
                foreach (KeyValuePair<int, CallResult> pair in dctDefaultCallResults)
                {
                    // The deep clone keeps the merge below from writing into the shared defaults.
                    dctCallResults.Add(pair.Key, (CallResult)pair.Value.Clone());
                }
            }

            // Now, merge with the additional call results
            MergeCallResults(dctCallResults, dctAdditionalCallResults);
        }

        /// <summary>
        /// For a key that already exists, the description is replaced only when the new one is
        /// non-empty, while dropCall and hide are always overwritten. For example, merging {9:
        /// description "", dropCall true, hide false} over default 9 keeps "Appointment", sets
        /// dropCall to true and clears hide. Sub-results merge recursively by the same rules. New
        /// keys are added as clones, so later changes to the caller's dictionary do not reach this
        /// table.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        protected void MergeCallResults(Dictionary<int, CallResult> dctCallResults, Dictionary<int, CallResult> dctAdditionalCallResults)
        {
            foreach (KeyValuePair<int, CallResult> additionalResult in dctAdditionalCallResults)
            {
                CallResult existingCallResult = null;
                if (dctCallResults.TryGetValue(additionalResult.Key, out existingCallResult))
                {
                    if (!string.IsNullOrEmpty(additionalResult.Value.description)) existingCallResult.description = additionalResult.Value.description;
                    existingCallResult.dropCall = additionalResult.Value.dropCall;
                    existingCallResult.hide = additionalResult.Value.hide;
                    // A null sub-result set in the override leaves the existing sub-results
                    // untouched; it does not clear them.
                    if (additionalResult.Value.subResults != null)
                    {
                        if (existingCallResult.subResults == null) existingCallResult.subResults = new Dictionary<int, CallResult>();
                        MergeCallResults(existingCallResult.subResults, additionalResult.Value.subResults);
                    }
                }
                else
                {
                    dctCallResults.Add(additionalResult.Key, (CallResult)additionalResult.Value.Clone());
                }
            }
        }

        /// <summary>
        /// A sub-result code of 0 selects the top-level entry itself, so an entry stored under
        /// sub-result key 0 can never be returned. With only the defaults, (3, 0) gives "No answer"
        /// and (3, 2) gives null, because no default has sub-results.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public CallResult GetCallResult(short callResult, short callSubResult)
        {
            if (dctCallResults == null) return null;
            CallResult cr = null;
            if (!dctCallResults.TryGetValue(callResult, out cr)) return null;
            if (cr == null) return null;
            if (callSubResult == 0) return cr;
            if (cr.subResults == null) return null;
            CallResult csr = null;
            if (!cr.subResults.TryGetValue(callSubResult, out csr)) return null;
            if (csr == null) return null;
            return csr;
        }

        public bool IsExistingCallResult(short callResult, short callSubResult)
        {
            return GetCallResult(callResult, callSubResult) != null;
        }

        /// <summary>
        /// If the matching entry was stored with a null description, null is returned rather than
        /// "".
        /// </summary>
        public string GetCallResultDescription(short callResult, short callSubResult)
        {
            CallResult r = GetCallResult(callResult, callSubResult);
            if (r == null) return "";
            return r.description;
        }

        /// <summary>
        /// When no entry matches, this and IsHideCallResult return false, the same answer as an
        /// entry whose flag is off.
        /// </summary>
        public bool IsDropCall(short callResult, short callSubResult)
        {
            CallResult r = GetCallResult(callResult, callSubResult);
            if (r == null) return false;
            return r.dropCall;
        }

        public bool IsHideCallResult(short callResult, short callSubResult)
        {
            CallResult r = GetCallResult(callResult, callSubResult);
            if (r == null) return false;
            return r.hide;
        }

        /// <summary>
        /// Plain mutable record. Clone recreates every nested sub-result dictionary recursively, so
        /// a copy shares no dictionary with its source.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public class CallResult : ICloneable
        {
            public string description;
            public bool dropCall;
            public bool hide;
            public Dictionary<int, CallResult> subResults;

            public object Clone()
            {
                CallResult res = new CallResult();
                res.description = description;
                res.dropCall = dropCall;
                res.hide = hide;
                if (subResults != null)
                {
                    res.subResults = new Dictionary<int, CallResult>();
                    foreach (KeyValuePair<int, CallResult> pair in subResults)
                    {
                        res.subResults.Add(pair.Key, (CallResult)pair.Value.Clone());
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// Stays null until SetVisibleFields is called.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        private List<string> visibleFields;

        /// <summary>
        /// Copies the array, so later changes to it have no effect here. A null array makes the
        /// List constructor throw ArgumentNullException.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public void SetVisibleFields(string[] fields)
        {
            visibleFields = new List<string>(fields);
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public bool HasVisibleFields()
        {
            return (visibleFields != null) && visibleFields.Count > 0;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public bool IsFieldVisible(string field)
        {
            if (visibleFields == null) return false;
            return visibleFields.Any(f => String.Equals(f, field, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
