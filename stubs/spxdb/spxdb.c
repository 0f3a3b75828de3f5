/*
 * Stand-in for the vendor's native spxdb library (Sphinx DB encryption), which can't be had here.
 * Only the entry points that RENSANEX.Crypto.Utility.SphinxUtility calls through SXDB are here.
 * The default cipher context encrypts with AES-128-CBC from OpenSSL's libcrypto (random IV in front
 * of the cipher text; the key comes from SPXDB_KEY, else a fixed default key id), Base64 when bBase64
 * is set. Return codes are SXDB's ERR_ values.
 */
#include <stdlib.h>
#include <string.h>
#include <openssl/evp.h>
#include <openssl/rand.h>
#include <openssl/sha.h>

#define ERR_OK                  0
#define ERR_LIB_NOT_INITIALIZED -102
#define ERR_MALLOC_FAIL         -105
#define ERR_INVALID_PARAMETER   -106
#define ERR_INVALID_CTX         -108
#define ERR_BUFFER_TOO_SMALL    -110
#define ERR_BASE64_ENCODE_FAIL  -201
#define ERR_BASE64_DECODE_FAIL  -202
#define ERR_ENCRYPT_FAIL        -203
#define ERR_DECRYPT_FAIL        -204

#define BLOCK 16

typedef struct { unsigned char key[16]; } SXCTX;

static int g_initialized = 0;

int SPX_Initialize(void *pInit) { (void)pInit; g_initialized++; return ERR_OK; }

int SPX_Finalize(void *pFinal) { (void)pFinal; if (g_initialized > 0) g_initialized--; return ERR_OK; }

int SPX_GetDefaultCipherCTX(SXCTX **ctx)
{
    const char *key_id = getenv("SPXDB_KEY");
    unsigned char hash[SHA256_DIGEST_LENGTH];
    if (!g_initialized) return ERR_LIB_NOT_INITIALIZED;
    if (ctx == NULL) return ERR_INVALID_PARAMETER;
    *ctx = malloc(sizeof(SXCTX));
    if (*ctx == NULL) return ERR_MALLOC_FAIL;
    if (key_id == NULL || *key_id == 0) key_id = "DEFAULT_KEY_ID";
    SHA256((const unsigned char *)key_id, strlen(key_id), hash);
    memcpy((*ctx)->key, hash, sizeof((*ctx)->key));
    return ERR_OK;
}

int SPX_CipherCTXFree(SXCTX *ctx) { free(ctx); return ERR_OK; }

static int crypt(SXCTX *ctx, int enc, const unsigned char *in, int inlen, unsigned char *out, int *outlen)
{
    EVP_CIPHER_CTX *c = EVP_CIPHER_CTX_new();
    int n = 0, fin = 0, ok;
    if (c == NULL) return ERR_MALLOC_FAIL;
    ok = EVP_CipherInit_ex(c, EVP_aes_128_cbc(), NULL, ctx->key, enc ? out : in, enc)
      && EVP_CipherUpdate(c, out + (enc ? BLOCK : 0), &n, in + (enc ? 0 : BLOCK), inlen - (enc ? 0 : BLOCK))
      && EVP_CipherFinal_ex(c, out + (enc ? BLOCK : 0) + n, &fin);
    EVP_CIPHER_CTX_free(c);
    if (!ok) return enc ? ERR_ENCRYPT_FAIL : ERR_DECRYPT_FAIL;
    *outlen = n + fin + (enc ? BLOCK : 0);
    return ERR_OK;
}

int SPX_EncryptData(SXCTX *ctx, const unsigned char *input, int inlen, unsigned char *output, int *outlen, int bBase64)
{
    int need = BLOCK + inlen + BLOCK, len = 0, ret;
    unsigned char *raw;
    if (ctx == NULL) return ERR_INVALID_CTX;
    if (input == NULL || inlen < 0 || output == NULL || outlen == NULL) return ERR_INVALID_PARAMETER;
    if (bBase64) need = 4 * ((need + 2) / 3);
    if (*outlen < need) { *outlen = need; return ERR_BUFFER_TOO_SMALL; }
    raw = malloc(BLOCK + inlen + BLOCK);
    if (raw == NULL) return ERR_MALLOC_FAIL;
    if (RAND_bytes(raw, BLOCK) != 1) { free(raw); return ERR_ENCRYPT_FAIL; }
    ret = crypt(ctx, 1, input, inlen, raw, &len);
    if (ret == ERR_OK)
    {
        if (bBase64) { len = EVP_EncodeBlock(output, raw, len); if (len < 0) ret = ERR_BASE64_ENCODE_FAIL; }
        else memcpy(output, raw, len);
        *outlen = len;
    }
    free(raw);
    return ret;
}

int SPX_DecryptData(SXCTX *ctx, const unsigned char *input, int inlen, unsigned char *output, int *outlen, int bBase64)
{
    unsigned char *raw = (unsigned char *)input;
    int rawlen = inlen, len = 0, ret;
    if (ctx == NULL) return ERR_INVALID_CTX;
    if (input == NULL || inlen < 0 || output == NULL || outlen == NULL) return ERR_INVALID_PARAMETER;
    if (bBase64)
    {
        if (inlen % 4 != 0) return ERR_BASE64_DECODE_FAIL;
        raw = malloc(inlen / 4 * 3 + 1);
        if (raw == NULL) return ERR_MALLOC_FAIL;
        rawlen = EVP_DecodeBlock(raw, input, inlen);
        if (rawlen < 0) { free(raw); return ERR_BASE64_DECODE_FAIL; }
        if (inlen > 0 && input[inlen - 1] == '=') rawlen--;
        if (inlen > 1 && input[inlen - 2] == '=') rawlen--;
    }
    if (rawlen < 2 * BLOCK || rawlen % BLOCK != 0) ret = ERR_DECRYPT_FAIL;
    else if (*outlen < rawlen - BLOCK) { *outlen = rawlen - BLOCK; ret = ERR_BUFFER_TOO_SMALL; }
    else { ret = crypt(ctx, 0, raw, rawlen, output, &len); if (ret == ERR_OK) *outlen = len; }
    if (raw != input) free(raw);
    return ret;
}
