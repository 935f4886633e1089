/*
 * Parses comma-separated settings and status strings into small structs by field position. Each
 * Parse splits on commas and fills the fields in order. The two host-list forms first split on
 * semicolons and produce one element per segment. An empty field leaves its member at the default
 * (false, 0 or null), so a caller can give only some values. The methods share no state, and a
 * field that is not a valid bool or int makes Boolean.Parse or Int32.Parse throw.
 */
using System;

namespace IBM.Data.DB2
{
    public struct InternalStruct1
    {
        public bool enableWLB;
        public int maxTransports;
        public int maxTransportIdleTime;
        public int maxTransportWaitTime;
        public int maxRefreshInterval;

        /// <summary>
        /// Needs at least five fields, or the indexing throws IndexOutOfRangeException; extra
        /// fields are ignored. Example: "true,10,,5,0" gives enableWLB true, maxTransports 10,
        /// maxTransportIdleTime 0 because its field is empty, maxTransportWaitTime 5 and
        /// maxRefreshInterval 0.
        /// </summary>
        public static InternalStruct1 Parse(String value)
        {
            String[] qualifierVals = value.Split(',');
            InternalStruct1 internalStruct = new InternalStruct1();
            // Boolean.Parse accepts "true" or "false" in any case; "1" throws FormatException.
            if (qualifierVals[0].Length > 0) internalStruct.enableWLB = Boolean.Parse(qualifierVals[0]);
            if (qualifierVals[1].Length > 0) internalStruct.maxTransports = Int32.Parse(qualifierVals[1]);
            if (qualifierVals[2].Length > 0) internalStruct.maxTransportIdleTime = Int32.Parse(qualifierVals[2]);
            if (qualifierVals[3].Length > 0) internalStruct.maxTransportWaitTime = Int32.Parse(qualifierVals[3]);
            if (qualifierVals[4].Length > 0) internalStruct.maxRefreshInterval = Int32.Parse(qualifierVals[4]);
            return internalStruct;
        }
    }

    public struct InternalStruct2
    {
        public bool enableACR;
        public bool enableSeamlessACR;
        public int maxAcrRetries;
        public int acrRetryInterval;

        /// <summary>
        /// Needs at least four fields: two booleans, then two integers.
        /// </summary>
        public static InternalStruct2 Parse(String value)
        {
            String[] qualifierVals = value.Split(',');
            InternalStruct2 internalStruct = new InternalStruct2();
            if (qualifierVals[0].Length > 0) internalStruct.enableACR = Boolean.Parse(qualifierVals[0]);
            if (qualifierVals[1].Length > 0) internalStruct.enableSeamlessACR = Boolean.Parse(qualifierVals[1]);
            if (qualifierVals[2].Length > 0) internalStruct.maxAcrRetries = Int32.Parse(qualifierVals[2]);
            if (qualifierVals[3].Length > 0) internalStruct.acrRetryInterval = Int32.Parse(qualifierVals[3]);
            return internalStruct;
        }
    }

    public struct InternalStruct3
    {
        public String ipAddress;
        public int port;
        public int weight;

        /// <summary>
        /// The result has one slot per semicolon segment, blank segments included, and those slots
        /// keep their defaults. For example, "h1,50000,3;" gives two elements, and the second has a
        /// null ipAddress and zero port and weight.
        /// </summary>
        public static InternalStruct3[] Parse(String value)
        {
            String[] hosts = value.Split(';');
            InternalStruct3[] internalStruct = new InternalStruct3[hosts.Length];
            for (int i = 0; i < hosts.Length; i++)
            {
                // Trim only decides whether the segment is blank; the address is taken untrimmed,
                // so spaces around it stay in ipAddress.
                if (hosts[i].Trim().Length < 1)
                {
                    continue;
                }

                // A non-blank segment needs at least three fields.
                String[] qualifierVals = hosts[i].Split(',');
                if (qualifierVals[0].Length > 0) internalStruct[i].ipAddress = qualifierVals[0];
                if (qualifierVals[1].Length > 0) internalStruct[i].port = Int32.Parse(qualifierVals[1]);
                if (qualifierVals[2].Length > 0) internalStruct[i].weight = Int32.Parse(qualifierVals[2]);
            }

            return internalStruct;
        }
    }

    public struct InternalStruct4
    {
        public String ipAddress;
        public int port;
        public int totalOpenTransports;
        public int totalFreeTransports;

        /// <summary>
        /// Same scheme as InternalStruct3.Parse, with four fields per segment: address, port,
        /// totalOpenTransports, totalFreeTransports.
        /// </summary>
        public static InternalStruct4[] Parse(String value)
        {
            String[] hosts = value.Split(';');
            InternalStruct4[] internalStruct = new InternalStruct4[hosts.Length];
            for (int i = 0; i < hosts.Length; i++)
            {
                if (hosts[i].Trim().Length < 1)
                {
                    continue;
                }

                String[] qualifierVals = hosts[i].Split(',');
                if (qualifierVals[0].Length > 0) internalStruct[i].ipAddress = qualifierVals[0];
                if (qualifierVals[1].Length > 0) internalStruct[i].port = Int32.Parse(qualifierVals[1]);
                if (qualifierVals[2].Length > 0) internalStruct[i].totalOpenTransports = Int32.Parse(qualifierVals[2]);
                if (qualifierVals[3].Length > 0) internalStruct[i].totalFreeTransports = Int32.Parse(qualifierVals[3]);
            }

            return internalStruct;
        }
    }

    public struct InternalStruct5
    {
        public String ipAddress;
        public int port;
        public int id;
        public int heavyReuseCount;
        public int mediumReuseCount;
        public int lightReuseCount;

        public static InternalStruct5 Parse(String value)
        {
            // One record only, six fields: the address, then five integers; semicolons are not
            // separators here.
            String[] qualifierVals = value.Split(',');
            InternalStruct5 internalStruct = new InternalStruct5();
            if (qualifierVals[0].Length > 0) internalStruct.ipAddress = qualifierVals[0];
            if (qualifierVals[1].Length > 0) internalStruct.port = Int32.Parse(qualifierVals[1]);
            if (qualifierVals[2].Length > 0) internalStruct.id = Int32.Parse(qualifierVals[2]);
            if (qualifierVals[3].Length > 0) internalStruct.heavyReuseCount = Int32.Parse(qualifierVals[3]);
            if (qualifierVals[4].Length > 0) internalStruct.mediumReuseCount = Int32.Parse(qualifierVals[4]);
            if (qualifierVals[5].Length > 0) internalStruct.lightReuseCount = Int32.Parse(qualifierVals[5]);
            return internalStruct;
        }
    }
}
