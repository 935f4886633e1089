/*
 * Lets design-time serialization turn an IfxParameter into an InstanceDescriptor that names the
 * shortest IfxParameter constructor covering the parameter's non-default properties. CanConvertTo
 * advertises that target and ConvertTo builds it; every other conversion goes to
 * ExpandableObjectConverter. Both methods wrap their work in entry and exit traces unless runtime
 * shutdown has begun.
 */
using System;                                                               
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Globalization;

namespace IBM.Data.Prireria
{
  //-------------------------------------------------------------------------+
  // IfxParameterConverter : TypeConverter                                   |
  //-------------------------------------------------------------------------+
  sealed internal class IfxParameterConverter : ExpandableObjectConverter 
	{
		/*+*******************************************************************+
		 Method CanConvertTo
		*+*******************************************************************+*/
		[System.Security.SecuritySafeCritical]
		public override bool CanConvertTo(
			ITypeDescriptorContext context, 
			Type destinationType
			)
		{
			bool isTraceOn = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{
				IfxTrace.PDEntry1(
					446824560u, 
					6u, 
					0, 
					destinationType
					);
			}

			bool bRetVal; 

			// InstanceDescriptor is reported as convertible even for values that are not
			// IfxParameter; ConvertTo then hands those values to the base converter.
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				bRetVal = true;
			}
			else
			{
				bRetVal = base.CanConvertTo(context, destinationType);
			}

			if (isTraceOn)
			{
				IfxTrace.PDExit1(
					446824560u, 
					0, 
					traceSeqNum, 
					34u, 
					0, 
					bRetVal
					);
			}
  
			return bRetVal;
		}  

		/*+*******************************************************************+
		 Method ConvertTo
		*+*******************************************************************+*/
		[System.Security.SecuritySafeCritical]
		public override object ConvertTo(
			ITypeDescriptorContext context, 
			CultureInfo culture, 
			object value, 
			Type destinationType
			) 
		{      
			object oRetVal = null; 
			bool isTraceOn    = (!Environment.HasShutdownStarted && IfxTrace.IsTraceOn());
			UInt64 traceSeqNum = 0;

			if (isTraceOn)
			{
				IfxTrace.PDEntry1(
					446824561u, 
					6u, 
					0, 
					destinationType
					);
			}

			if (null == destinationType) 
			{
				throw ADP.ArgumentNull("destinationType");
			}
      
			if ((destinationType == typeof(InstanceDescriptor)) && 
				(value is IfxParameter))
			{
				IfxParameter param = (IfxParameter)value;
				int propertyFilter;

				// Each bit records a non-default property: 0x01 type not Char, 0x02 nonzero Size,
				// 0x04 a SourceColumn, 0x08 a Value, and 0x10 any of direction, nullability,
				// precision, scale or source version.
				propertyFilter  = (IfxType.Char 
					!= param.IfxType) ? 0x01 : 0x00;
				propertyFilter |= (0 
					!= param.Size) ? 0x02 : 0x00;
				propertyFilter |= (!ADP.IsEmpty(param.SourceColumn)) ? 0x04 : 0x00;
				propertyFilter |= (null 
					!= param.Value) ? 0x08 : 0x00;
				propertyFilter |= ((ParameterDirection.Input 
					!= param.Direction) || (false != param.IsNullable)
					|| (0 != param.Precision) || (0 != param.Scale)
					|| (DataRowVersion.Current != param.SourceVersion)) ? 0x10 : 0x00;

				Type[] arg;
				object[] values;

				switch(propertyFilter)
				{
					// The type is passed even when it is Char, so the two-argument constructor
					// covers both cases.
					case 0x00:
					case 0x01:
					{                
						arg = new Type[] {typeof(string), typeof(IfxType)};
						values = new object[] { 
							param.ParameterName, param.IfxType};        
					}
					break;

					case 0x02:
					case 0x03:
					{                
						arg = new Type[] {typeof(string), typeof(IfxType), typeof(int)};
						values = new object[] { 
							param.ParameterName, param.IfxType, param.Size};
					}
					break;

					// Size is included in every SourceColumn case because that constructor takes
					// it before the column.
					case 0x04:
					case 0x05:
					case 0x06:
					case 0x07:
					{                
						arg = new Type[] {typeof(string), typeof(IfxType), typeof(int), typeof(string)};
						values = new object[] { 
							param.ParameterName, param.IfxType, param.Size, param.SourceColumn};
					}
					break;

					// Reached only when Value is set and every other property is at its default,
					// type Char included. A Value with a non-Char type gives 0x09 and uses the
					// full constructor.
					case 0x08:
					{
						arg = new Type[] {typeof(string), typeof(object)};
						values = new object[] { param.ParameterName, param.Value};
					}
					break;

					// Any combination with flag 0x10, or a Value together with other settings,
					// passes every property. Example: VarChar with Size 10 gives 0x03 and takes
					// the three-argument constructor instead.
					default:
					{
						arg = new Type[] {
          typeof(string), typeof(IfxType), typeof(int), 
					typeof(ParameterDirection), typeof(bool), typeof(byte),
					typeof(byte), typeof(string), typeof(DataRowVersion),
					typeof(object)
                         };

						values = new object[] { 
                       param.ParameterName, param.IfxType, param.Size,
                       param.Direction, param.IsNullable,
                       param.Precision, param.Scale, 
                       param.SourceColumn, param.SourceVersion,
                       param.Value
                     };
					}
					break;
				}
      
				// If IfxParameter has no public constructor with exactly these types, oRetVal
				// stays null and the base converter handles the value.
				ConstructorInfo constInfo = typeof(IfxParameter).GetConstructor(arg);
				if (null != constInfo)
				{
					oRetVal = new InstanceDescriptor(constInfo, values);
				}
			}
    
			if (oRetVal == null) 
			{
				oRetVal = base.ConvertTo(context, culture, value, destinationType);
			}

			if (isTraceOn)
			{
				IfxTrace.PDExit(
					446824561u, 
					0, 
					traceSeqNum
					);
			}

			return oRetVal;
		}
	}
}
