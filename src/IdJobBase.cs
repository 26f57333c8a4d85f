/*
 * Job ids: the keys of DataConfig.HASH_ID_JOB_BASE, one member each.
 */
public enum IdJobBase
{
    /// <summary>
    /// Values run without gaps from 200 to 222, so any int job id in that range casts to a named
    /// member.
    /// </summary>
    JOB_200 = 200,
    JOB_201 = 201,
    JOB_202 = 202,
    JOB_203 = 203,
    JOB_204 = 204,
    JOB_205 = 205,
    JOB_206 = 206,
    JOB_207 = 207,
    JOB_208 = 208,
    JOB_209 = 209,
    JOB_210 = 210,
    JOB_211 = 211,
    JOB_212 = 212,
    JOB_213 = 213,
    JOB_214 = 214,
    JOB_215 = 215,
    JOB_216 = 216,
    JOB_217 = 217,
    JOB_218 = 218,
    JOB_219 = 219,
    JOB_220 = 220,
    JOB_221 = 221,
    JOB_222 = 222
}
