/*
 * Builds a set of five cipher cascades whose keys and IVs come from one derivation of a secret and
 * salt. A buffered reader checks its byte source and encoding, then sizes its byte buffer from the
 * encoding's worst case. A session cache works out two limits from provider settings and its mode,
 * and releases its cached payload on disposal. The other types hold records, throttling state and
 * static key material, and an Entity Framework Core mapping stores credential tag columns as SQL
 * Server GUIDs.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using Miletra.Discovery.Model.CredentialVault;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

internal abstract partial class CipherSetBase {
    private readonly SymmetricAlgorithm[] m_algorithms;

    /// <summary>
    /// Passes aen(salt) to the byte-array constructor as the salt.
    /// </summary>
    public CipherSetBase(byte[] secret, long salt) : this(secret, aen(salt)) {
    }

    public CipherSetBase(byte[] secret, byte[] salt) {
        // One derive-bytes instance serves all five algorithms, so the order of the GetBytes calls
        // decides which bytes each key and IV receive.
        var deriveBytes = new FallbackDeriveBytes(secret, salt, 1);
        var symmetricAlgorithmArray = new SymmetricAlgorithm[5];

        for (var index = 0; index < 5; ++index) {
            var symmetricAlgorithm = new CascadedSymmetricAlgorithm(new SymmetricAlgorithm[1] { new SymmetricCipher() });
            // KeySize is in bits, so dividing by 8 gives bytes; a 256-bit key takes 32 bytes.
            symmetricAlgorithm.Key = deriveBytes.GetBytes(symmetricAlgorithm.KeySize / 8);
            // ri() is divided by 8 the same way to size the IV in bytes.
            symmetricAlgorithm.IV = deriveBytes.GetBytes(symmetricAlgorithm.ri() / 8);
            symmetricAlgorithmArray[index] = symmetricAlgorithm;
        }

        // The field is assigned only after all five slots are filled.
        m_algorithms = symmetricAlgorithmArray;
    }
}

internal sealed class ScanResultCode : TreeNode {
    private short m_code;

    public ScanResultCode() : base(26) {
    }
}

internal abstract class TypedRecord : SizedRecordBase {
    private Type? m_valueType;

    public abstract object GetValue();

    public abstract void SetValue(object value);

    /// <summary>
    /// Compares the values held by two records.
    /// </summary>
    public abstract bool ValueEquals(TypedRecord other);

    public TypedRecord(int size) : base(size) {
    }
}

internal sealed partial class BufferedStreamReader : IDisposable {
    private ByteSource m_stream;
    private byte[] m_buffer;
    private Decoder m_decoder;
    private byte[]? m_charBytes;
    private char[]? m_singleChar;
    private char[]? m_charBuffer;
    private int m_maxCharsSize;
    private bool m_is2BytesPerChar;
    private bool m_isBufferStream;
    private byte[]? m_peekBuffer;
    private MemoryStream? m_memoryStream;
    private BinaryReader? m_reader;

    public BufferedStreamReader(ByteSource stream) : this(stream, new UTF8Encoding()) {
    }

    /// <summary>
    /// Checks run in order: a null stream, then a null encoding, then a stream that fails its
    /// capability check, which raises ArgumentException.
    /// </summary>
    private BufferedStreamReader(ByteSource stream, Encoding encoding) {
        if (stream == null) {
            throw new ArgumentNullException();
        }

        if (encoding == null) {
            throw new ArgumentNullException();
        }

        if (!stream.__n09c5f4851270d7a912b07485()) {
            throw new ArgumentException();
        }

        m_stream = stream;
        m_decoder = encoding.GetDecoder();
        // This is the most chars that 128 bytes can decode to, which is 129 for UTF-8.
        m_maxCharsSize = encoding.GetMaxCharCount(128);
        // The buffer must hold the longest encoding of one char with a floor of 16; UTF-8 gives 6,
        // so the buffer becomes 16 bytes.
        int minBufferSize = encoding.GetMaxByteCount(1);
        if (minBufferSize < 16) {
            minBufferSize = 16;
        }

        m_buffer = new byte[minBufferSize];
        m_charBuffer = null;
        m_charBytes = null;
        // True only for UTF-16, so the default UTF-8 reader leaves it false.
        m_is2BytesPerChar = encoding is UnicodeEncoding;
        m_isBufferStream = m_stream is ByteBufferStream;
    }
}

internal sealed class ThrottleState {
    private int m_count;
    private bool m_active;
}

internal static partial class SessionKeyStore {
    private static ScanSessionCache? m_cache;
    private static readonly RsaKeyGenerator m_keyGenerator = RsaKeyGenerator.qj(65537UL);
    /// <summary>
    /// Static initializers run once, in declaration order, before the class is first used.
    /// </summary>
    private static readonly byte[] m_machineKey = pht();
    private static readonly object m_syncRoot = new object();
    private static bool m_initialized;
}

internal sealed partial class ScanSessionCache : IRandomCipher, System.IDisposable {
    private readonly ProviderSettings m_settings;
    private readonly bool m_mode;
    private readonly bool m_enabled;
    private readonly int m_primaryLimit;
    private readonly int m_secondaryLimit;
    private readonly object m_syncRoot = new object();
    private ScanSessionCache.CacheEntry? m_entry;
    private bool m_initialized;

    public ScanSessionCache(bool mode, ProviderSettings settings, bool enabled = false) {
        this.m_mode = mode;
        this.m_settings = settings;
        this.m_enabled = enabled;
        this.m_enabled = true;
        var limitBase = settings.pgs().pgc();
        this.m_primaryLimit = ScanSessionCache.aga(limitBase, mode);
        this.m_secondaryLimit = ScanSessionCache.agb(limitBase, mode);
    }

    /// <summary>
    /// Disposes the payload only when an entry exists and its payload is IDisposable, and clears
    /// the entry in that case, so a second call does nothing.
    /// </summary>
    public void Dispose() {
        var disposable = (m_entry?.payload as IDisposable);
        if (disposable != null) {
            disposable.Dispose();
            this.m_entry = null;
        }
    }

    private sealed class CacheEntry {
        public bool isValid;
        public IRandomCipher? payload;
    }
}

internal sealed class ThrottledRetry : ByteProvider {
    private int m_attempts;
    private int m_delay;
}

internal sealed class DbCredentialTagConfiguration : IEntityTypeConfiguration<DbCredentialTag> {
    public void Configure(EntityTypeBuilder<DbCredentialTag> builder) {
        // Primary Key
        builder.HasKey(x => x.Id);

        // Properties
        builder.Property(x => x.Id)
            .HasColumnType("UNIQUEIDENTIFIER");

        builder.Property(x => x.Name)
            .HasColumnType("UNIQUEIDENTIFIER");
    }
}
