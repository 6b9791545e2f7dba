// Stand-in for the Blowfish_NET library, which no registry serves: only the members that
// Credential calls, enciphering block by block (ECB) with BouncyCastle's BlowfishEngine.
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace Blowfish_NET
{
    public class Blowfish
    {
        private const int BLOCK_SIZE = 8;
        private readonly byte[] key;

        public Blowfish(byte[] key)
        {
            this.key = (byte[])key.Clone();
        }

        public int Encrypt(byte[] dataIn, byte[] dataOut, int posIn, int posOut, int count)
        {
            return process(true, dataIn, dataOut, posIn, posOut, count);
        }

        public int Decrypt(byte[] dataIn, byte[] dataOut, int posIn, int posOut, int count)
        {
            return process(false, dataIn, dataOut, posIn, posOut, count);
        }

        // count is taken down to whole blocks; the number of bytes processed is returned.
        private int process(bool encrypt, byte[] dataIn, byte[] dataOut, int posIn, int posOut, int count)
        {
            BlowfishEngine engine = new BlowfishEngine();
            engine.Init(encrypt, new KeyParameter(key));
            int done = count - (count % BLOCK_SIZE);
            for (int i = 0; i < done; i += BLOCK_SIZE)
            {
                engine.ProcessBlock(dataIn, posIn + i, dataOut, posOut + i);
            }
            return done;
        }
    }
}
