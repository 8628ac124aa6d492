/*
 * Sums the span as big-endian 16-bit words into a uint that wraps on overflow. An odd last byte
 * counts as a high byte, so {1,2,3} gives 0x0102 + 0x0300 = 0x0402.
 */
using System;

internal static class Checksums {
	internal static uint ComputeChecksum (ReadOnlySpan <byte> data) {
		uint sum = 0u;
		int index = 0;
		while (index + 1 < data.Length) {
			sum += ((uint) (data[index] << 8)) | data[index + 1];
			index += 2;
		}
		if (index < data.Length)
			sum += (uint) (data[index] << 8);
		return sum;
	}
}
