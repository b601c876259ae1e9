/*
 * Converts to TResult for a given culture; out makes TResult covariant.
 */
using System;
using System.Globalization;

namespace ViewModelContracts
{
	internal interface ICultureConverter<out TResult>
	{
		TResult Convert(CultureInfo culture);
	}
}
