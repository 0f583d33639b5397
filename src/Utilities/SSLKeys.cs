/*
 * Holds the certificate public-key pins for each server environment. Each Pins property builds a
 * fresh list on every read. Connection.ValidatePublicKey picks the list for the current Url and
 * accepts a certificate when any chain certificate's public key hex equals a pin's Value, ignoring
 * case.
 */
using System;
 using System.Collections.Generic;

namespace ZenveVan.Utilities
{
    /// <summary>
    /// Only a container for Pins and Pin; an instance has no state.
    /// </summary>
    public class SslKeys
    {
        public SslKeys() { }
        /// <summary>
        /// Development, Staging and TST each hold one pin with the same key value; Production holds
        /// two, and a match on either is enough. Local has no list, since ValidatePublicKey accepts
        /// any key for it.
        /// </summary>
        public static class Pins
        {
          /// <summary>
          /// Used when Url equals Urls.Development.
          /// </summary>
          public static List<Pin> Development
          {
             get
                {
                    var pins = new List<Pin>();

                    pins.Add(new Pin()
                    {
                        Name = "prinotra-2 Intermediate Certificate",
                        Expiration = new DateTime(2027, 5, 25),
                        Value = "3082010a0282010100c2114749be32a41882837eded390b01c6fabde883889bbec1ecf350b347d3dc87448b094f00c9fc61d729c6fa5fb8e5289b2ce4c579b8379fe0ce94ea4b8fdbf859922267785e2cc5051d2052b008800a69b478f3d98e758a2ceee8da959dca49d18e6b75a180ac133babbb0c11c68b8b8451e8f20958f383c394c22db506ad864847fb4a36e26be99424620cd7e40dd28cfc2bd0f47a15f550cadd8538dbeb5ac9b5468cbb36aa7710b011e343928dbb1ed51dba16795dc5da8cfcf35579f05dc67d713631baa74828728da011144127206e030a714aebb38d83ecbeddd0cfd9e7b55fe46d60cb58a6577c861b63d496e24968c8499f8552bbdc7d66737ff9f0203010001"
                    });

                    return pins;
                }
             }

          /// <summary>
          /// Used when Url equals Urls.Staging.
          /// </summary>
          public static List<Pin> Staging
          {
            get
            {
              var pins = new List<Pin>();

              pins.Add(new Pin()
              {
                  Name = "prinotra-2 Intermediate Certificate",
                  Expiration = new DateTime(2027, 5, 25),
                  Value = "3082010a0282010100c2114749be32a41882837eded390b01c6fabde883889bbec1ecf350b347d3dc87448b094f00c9fc61d729c6fa5fb8e5289b2ce4c579b8379fe0ce94ea4b8fdbf859922267785e2cc5051d2052b008800a69b478f3d98e758a2ceee8da959dca49d18e6b75a180ac133babbb0c11c68b8b8451e8f20958f383c394c22db506ad864847fb4a36e26be99424620cd7e40dd28cfc2bd0f47a15f550cadd8538dbeb5ac9b5468cbb36aa7710b011e343928dbb1ed51dba16795dc5da8cfcf35579f05dc67d713631baa74828728da011144127206e030a714aebb38d83ecbeddd0cfd9e7b55fe46d60cb58a6577c861b63d496e24968c8499f8552bbdc7d66737ff9f0203010001"
              });

              return pins;
            }
          }

          /// <summary>
          /// Used when Url equals Urls.TST3.
          /// </summary>
          public static List<Pin> TST
          {
            get
            {
              var pins = new List<Pin>();

              pins.Add(new Pin()
              {
                  Name = "prinotra-2 Intermediate Certificate",
                  Expiration = new DateTime(2027, 5, 25),
                  Value = "3082010a0282010100c2114749be32a41882837eded390b01c6fabde883889bbec1ecf350b347d3dc87448b094f00c9fc61d729c6fa5fb8e5289b2ce4c579b8379fe0ce94ea4b8fdbf859922267785e2cc5051d2052b008800a69b478f3d98e758a2ceee8da959dca49d18e6b75a180ac133babbb0c11c68b8b8451e8f20958f383c394c22db506ad864847fb4a36e26be99424620cd7e40dd28cfc2bd0f47a15f550cadd8538dbeb5ac9b5468cbb36aa7710b011e343928dbb1ed51dba16795dc5da8cfcf35579f05dc67d713631baa74828728da011144127206e030a714aebb38d83ecbeddd0cfd9e7b55fe46d60cb58a6577c861b63d496e24968c8499f8552bbdc7d66737ff9f0203010001"
              });

              return pins;
            }
          }

          /// <summary>
          /// Used when Url equals Urls.Production; listing two intermediates lets a chain through
          /// either one pass.
          /// </summary>
          public static List<Pin> Production
          {
            get
            {
                var pins = new List<Pin>();
            
                pins.Add(new Pin()
                {
                    Name = "Akamai Digicert Intermediate Certificate",
                    Expiration = new DateTime(2027, 11, 6),
                    Value = "3082010a0282010100bf8ad1634de118ea875de8163c8f7fb6be871737a40cf8313f9f45544021d79d079bca03234abd9bed8502633f9f85b9ec28eff28622dbf84d5441c5b4427fcf3317010e829052d3c734a4c1a101da32a040ad1f59e433fca0c396ac686cd3e899738c261077cbb73f3932e8d25928ee0786e2093b85f8aa69f6a96b9f58ad72c85b8766ae08e074fb2d534362833d8f854c1197dc1efc5030b88308325e5c5cc4e175204aeba5d6752ddc2d7d7ce0d0fe7c75a14e4002849ad90d5a2ea0acf3358a2aead65a5a6c8e2cabf6defd784726797aaa22eaa9e6711203d3f8ba53d2799cbd64acf61b63bb4d8f3802f8f0575dc5aa255a0c5dc530fe2053196ce9c30203010001"
                });
            
                pins.Add(new Pin()
                {
                    Name = "PRINOTRA Digicert Intermediate Certificate",
                    Expiration = new DateTime(2028, 10, 22),
                    Value = "3082010a0282010100d753a40451f899a616484b6727aa9349d039ed0cb0b00087f1672886858c8e63dabcb14038e2d3f5eca50518b83d3ec5991732ec188cfaf10ca6642185cb071034b052882b1f689bd2b18f12b0b3d2e7881f1fef387754535f80793f2e1aaaa81e4b2b0dabb763b935b77d14bc594bdf514ad2a1e20ce29082876aaeead764d69855e8fdaf1a506c54bc11f2fd4af29dbb7f0ef4d5be8e16891255d8c07134eef6dc2decc48725868dd821e4b04d0c89dc392617ddf6d79485d80421709d6f6fff5cba19e145cb5657287e1c0d4157aab7b827bbb1e4fa2aef2123751aad2d9b86358c9c77b573add8942de4f30c9deec14e627e17c0719e2cdef1f9102819330203010001"
                });
            
              return pins;
            }
          }
        }

        /// <summary>
        /// One pinned key, with only Value taking part in a match.
        /// </summary>
        public class Pin
        {
          /// <summary>
          /// A label for people; matching doesn't read it.
          /// </summary>
          public string Name;
          /// <summary>
          /// Must equal the hex text GetPublicKeyString returns for the certificate, in either
          /// letter case.
          /// </summary>
          public string Value;
          /// <summary>
          /// ValidatePublicKey doesn't check it; only Value decides a match.
          /// </summary>
          public DateTime Expiration;
        }
    }
}
