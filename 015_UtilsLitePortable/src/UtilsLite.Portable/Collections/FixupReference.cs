using System;
using System.Linq;
using System.Collections.Generic;

using UtilsLite.Diagnostics;
using UtilsLite.Diagnostics.Aspects;

namespace UtilsLite.Collections
{
	public class FixupReference<TMany, TOne>
		where TMany : class
		where TOne : class
	{
		private readonly TMany m_manySide;
		private readonly Func<TMany, TOne> m_getOneProp;
		private readonly Action<TMany, TOne> m_setOneProp;
		private readonly Func<TOne, ICollection<TMany>> m_getManyProp;

		public FixupReference( TMany manySide,
						   Func<TMany, TOne> getOneProp,
						   Action<TMany, TOne> setOneProp,
						   Func<TOne, ICollection<TMany>> getManyProp )
		{
			Check.That<PreCondition>().WithId( "710102000223" ).IsNotNull( manySide );
			Check.That<PreCondition>().WithId( "710102000224" ).IsNotNull( getOneProp );
			Check.That<PreCondition>().WithId( "710102000225" ).IsNotNull( setOneProp );
			Check.That<PreCondition>().WithId( "710102000226" ).IsNotNull( getManyProp );

			m_manySide = manySide;
			m_getOneProp = getOneProp;
			m_setOneProp = setOneProp;
			m_getManyProp = getManyProp;
		}

		public TOne Value
		{
			get
			{
				return m_getOneProp( m_manySide );
			}
			set
			{
				// If the same parent is assigned to this child, do 
				// nothing
				var originalOne = this.Value;
				if ( _Equals( value, originalOne ) )
					return;

				// Assign the parent
				m_setOneProp( m_manySide, value );

				// Overrides see the new Value while both collections still hold their old
				// contents.
				_OnValueChanged();

				// If this child has already been assigned to another  
				// parent, ...
				if ( originalOne != null )
				{
					// Remove this instance from the parent's collection 
					// of children
					var children = m_getManyProp( originalOne );
					if ( children.Contains( m_manySide ) )
					{
						children.Remove( m_manySide );
					}
				}

				// Assign this instance to the new parent's collection 
				// of children
				if ( value != null )
				{
					var children = m_getManyProp( value );
					// This check stops a child from being listed twice when the new parent's
					// collection already holds it.
					if ( !children.Contains( m_manySide ) )
					{
						children.Add( m_manySide );
					}
				}
			}
		}

		private bool _Equals( TOne one, TOne other )
		{
			if ( one == other )
				return true;
			// One is non-null here, so its own Equals decides. Past this line, one is null and
			// other is not.
			if ( !object.Equals( one, null ) )
				return one.Equals( other );
			return other.Equals( null );
		}

		protected virtual void _OnValueChanged()
		{
		}
	}
}
