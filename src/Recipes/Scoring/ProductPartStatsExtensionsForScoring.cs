/*
 * Scores one product part of a dish component in four separate ways against the component's
 * quality requirements: thermal handling, cut size, taste and serving temperature. Each
 * Get...Score method works out a raw score, then calls SetScore with raw × quantity × weight and
 * quantity × weight, so larger portions count for more. It also returns a mistake record when the
 * raw score is low, and a log string for debugging. A category with zero weight skips its checks.
 * GetTasteScore takes a thermal cap, so any thermal result meant to limit taste has to be computed
 * before it is called.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Recipes.Scoring
{
    public static class ProductPartStatsExtensionsForScoring
    {
        /// <summary>
        /// Scores the product's thermalGoodness against the required cooking types and copies the
        /// per-type results from thermalScoreData into the detailed score. The log opens with the
        /// localized product name in teal.
        /// </summary>
        public static ProductDetailedThermalScore GetThermalScore (this ProductPartStats productStats, DishComponentQualityRequirements dishRequirements, out ComponentDetailedScore.WorstTechnic thermalMistake, out string productThermalLog)
        {
            productThermalLog = "";
            thermalMistake = null;
            var detailedThermalScore = new ProductDetailedThermalScore ();
            float productTermalScore;
            if (dishRequirements.thermalWeight != 0)
            {
                productThermalLog = "\n<color=teal>" + Localization.Get ($"product_{productStats.productID}") + "</color>\n\n";
                productTermalScore = productStats.thermalGoodness.GetScoreValue (dishRequirements.cookingType, out var thermalScoreData, false);
                detailedThermalScore.SetThermalActionsScore (thermalScoreData);
                productThermalLog += productStats.thermalGoodness.ScoreValueLog;
                // A raw thermal score below MistakeValueCheck creates a WorstTechnic record that
                // carries the score as the bad appliance value.
                if (productTermalScore < Constants.Me.MistakeValueCheck)
                {
                    ComponentDetailedScore.WorstTechnic cookingMistake = new ComponentDetailedScore.WorstTechnic
                    {
                        Id = productStats.productID,
                        BadTech = new ComponentDetailedScore.BadTechnicDetails
                        {
                            BadKitchenApplianceValue = productTermalScore
                        }
                    };
                    cookingMistake.Score = productTermalScore;
                    cookingMistake.ScoreWeight = dishRequirements.thermalWeight;
                    thermalMistake = cookingMistake;
                }
            }
            else
            {
                // With zero thermal weight the raw score is taken as 1, but the weight total below
                // is then 0.
                productTermalScore = 1;
            }

            // Example: quantity 200 with thermal weight 0.5 gives 100, so a raw score of 0.8 is
            // stored as 80 out of 100.
            float totalWeight = productStats.quantity * dishRequirements.thermalWeight;
            detailedThermalScore.SetScore (productTermalScore * totalWeight, totalWeight);
            return detailedThermalScore;
        }

        /// <summary>
        /// Scores the product's quantity through TechnicalScore and records the expected cut,
        /// achieved grams, outcome and target quantity.
        /// </summary>
        public static ProductDetailedTechnicalScore GetTechnicalScore (this ProductPartStats productStats, DishComponentQualityRequirements dishRequirements, out ComponentDetailedScore.WorstTechnic technicalMistake, out string productTechnicalLog)
        {
            technicalMistake = null;
            productTechnicalLog = null;
            float technicalScore = 1;
            ProductDetailedTechnicalScore productTechnicalScore = new ProductDetailedTechnicalScore ();
            if (dishRequirements.technicalWeight != 0)
            {
                technicalScore = TechnicalScore (dishRequirements, productStats.quantity, out productTechnicalLog, out var scoreOutcomeType);
                productTechnicalScore.SetData (dishRequirements.CutPartPerfectQuantity, productStats.quantity, scoreOutcomeType, dishRequirements.targetQuantity);
                // A cut score below MistakeValueCheck (0.5 or 0 from TechnicalScore) is reported
                // as badly chopped portions.
                if (technicalScore < Constants.Me.MistakeValueCheck)
                {
                    technicalMistake = new ComponentDetailedScore.WorstTechnic
                    {
                        Id = productStats.productID,
                        BadTech = new ComponentDetailedScore.BadTechnicDetails
                        {
                            BadlyChoopedPortionsValue = technicalScore
                        },
                        Score = technicalScore,
                        ScoreWeight = dishRequirements.technicalWeight
                    };
                }
            }
            else
            {
                // With no technical weight the product's quantity is recorded as both the expected
                // and the achieved cut with a Perfect outcome, and the raw score stays 1.
                productTechnicalScore.SetData (productStats.quantity, productStats.quantity, ProductScoreOutcomeType.Perfect, dishRequirements.targetQuantity);
            }

            float totalWeight = productStats.quantity * dishRequirements.technicalWeight;
            productTechnicalScore.SetScore (technicalScore * totalWeight, totalWeight);
            // When the weight is 0, productTechnicalLog is still null here, and C# string
            // concatenation treats null as empty.
            productTechnicalLog += " Weight: " + totalWeight + "\n";
            return productTechnicalScore;
        }

        /// <summary>
        /// Gets the raw taste score from TasteGoodness with weight 1, passing the product's own
        /// takenFlavours dictionary, which can gain zero-valued entries for required tastes.
        /// Mistakes are copied into tasteMistake, and the log opens with the product name in green.
        /// </summary>
        public static ProductDetailedTasteScore GetTasteScore (this ProductPartStats productStats, DishComponentQualityRequirements dishRequirements, float thermalCap, List<int> ignoredTastes, out List<ComponentDetailedScore.WorstTaste> tasteMistake, out string productTasteLog)
        {
            tasteMistake = new List<ComponentDetailedScore.WorstTaste> ();
            productTasteLog = "";
            ProductDetailedTasteScore productTastePartScore = new ProductDetailedTasteScore ();
            if (dishRequirements.tasteWeight != 0)
            {
                List<ComponentDetailedScore.WorstTaste> worstTaste = new List<ComponentDetailedScore.WorstTaste> ();
                productTasteLog += "\n<color=green>" + Localization.Get ($"product_{productStats.productID}") + "</color>\n\n";
                string log = "";
                productTastePartScore = TasteGoodness (dishRequirements, productStats.takenFlavours, productStats.quantity, ignoredTastes, out worstTaste, out log);
                if (dishRequirements.thermalWeight != 0)
                {
                    // When thermal handling is weighted, the raw taste score is clamped to
                    // 0..thermalCap. A cap of 0.6 turns 0.9 into 0.6, and a cap of 0 forces 0.
                    productTastePartScore.SetScore (Mathf.Clamp (productTastePartScore.Score, 0, thermalCap), 1);
                    if (thermalCap == 0 && dishRequirements.thermalWeight != 0)
                    {
                        productTasteLog += "\n<color=red>Product didn't have proper thermal handling score will be 0</color>\n\n";
                    }
                }

                productTasteLog += log;
                foreach (ComponentDetailedScore.WorstTaste taste in worstTaste)
                {
                    tasteMistake.Add (taste);
                }
            }

            // Scales the raw score by quantity × tasteWeight; with zero taste weight both values
            // passed to SetScore are multiplied by 0.
            float totalWeight = productStats.quantity * dishRequirements.tasteWeight;
            productTastePartScore.SetScore (productTastePartScore.Score * totalWeight, totalWeight);
            return productTastePartScore;
        }

        /// <summary>
        /// Compares the product's temperature with the required range. Inside the range the raw
        /// score is 1, outside it the score falls in proportion. The local helper labels a score
        /// above 0.5 as Good and anything else as Bad.
        /// </summary>
        public static ProductDetailedTemperatureScore GetTemperatureScore (this ProductPartStats productStats, DishComponentQualityRequirements dishRequirements, out ComponentDetailedScore.WorstTemperature temperatureMistake, out string productTemperatureLog)
        {
            ProductScoreOutcomeType GetOutcomeTypeFromScore (float inputScore) => inputScore > .5f ? ProductScoreOutcomeType.Good : ProductScoreOutcomeType.Bad;

            productTemperatureLog = "";
            temperatureMistake = null;
            float totalScore = 0;
            // The expected temperature shown defaults to the minimum and is replaced by the actual
            // temperature only when the good-or-greater check passes.
            float displayTemperature = dishRequirements.MinExpectedTemperature;
            var productDetailedTemperatureScore = new ProductDetailedTemperatureScore ();
            var productScoreOutcomeType = ProductScoreOutcomeType.Bad;
            if (dishRequirements.temperatureWeight != 0)
            {
                // In good-or-greater mode anything above the minimum is perfect. Below it the
                // score is the ratio to goodTemperature, so 30 against 60 gives 0.5, which is Bad
                // because Good needs strictly more than 0.5.
                if (dishRequirements.checkGoodOrGreater)
                {
                    if (productStats.temperature > dishRequirements.MinExpectedTemperature)
                    {
                        totalScore = 1;
                        displayTemperature = productStats.temperature;
                        productScoreOutcomeType = ProductScoreOutcomeType.Perfect;
                    }
                    else
                    {
                        totalScore = productStats.temperature / dishRequirements.goodTemperature;
                        productScoreOutcomeType = GetOutcomeTypeFromScore (totalScore);
                    }
                }
                else
                {
                    // Otherwise the temperature has to lie between the minimum and maximum, both
                    // ends included.
                    if (productStats.temperature >= dishRequirements.MinExpectedTemperature && productStats.temperature <= dishRequirements.MaxExpectedTemperature)
                    {
                        totalScore = 1;
                        productScoreOutcomeType = ProductScoreOutcomeType.Perfect;
                    }
                    else
                    {
                        // Outside the range the score falls linearly with the distance from
                        // goodTemperature, over 100 - goodTemperature. With goodTemperature 60, a
                        // temperature of 80 or of 40 gives 1 - 20/40 = 0.5.
                        totalScore = 1 - (Mathf.Abs (productStats.temperature - dishRequirements.goodTemperature) / (100 - dishRequirements.goodTemperature));
                        productScoreOutcomeType = GetOutcomeTypeFromScore (totalScore);
                    }
                }

                // Any score under 1 is reported as a mistake. TooHot or TooCold is decided by
                // comparing with goodTemperature, not with the range limits.
                if (totalScore < 1)
                {
                    temperatureMistake = new ComponentDetailedScore.WorstTemperature
                    {
                        Id = productStats.productID,
                        Reason = productStats.temperature > dishRequirements.goodTemperature ? ComponentDetailedScore.TemperatureFaultReason.TooHot : ComponentDetailedScore.TemperatureFaultReason.TooCold,
                        Score = totalScore,
                        ScoreWeight = dishRequirements.temperatureWeight
                    };
                }

                // Weight is quantity × temperatureWeight. With zero temperatureWeight this block
                // is skipped, and the returned score never gets SetScore or SetTemperatures.
                float totalWeight = productStats.quantity * dishRequirements.temperatureWeight;
                productTemperatureLog = $"{Localization.Get ($"product_{productStats.productID}")} Score: {totalScore} Weight {totalWeight} \n\n";
                totalScore = totalScore * totalWeight;
                productDetailedTemperatureScore.SetScore (totalScore, totalWeight);
                productDetailedTemperatureScore.SetTemperatures (productStats.temperature, displayTemperature, productScoreOutcomeType);
            }

            return productDetailedTemperatureScore;
        }

        #region technical score and log
        /// <summary>
        /// Sorts the quantity into two inclusive ranges from the requirements. The small range
        /// gives 1 (Perfect), the big range gives 0.5 (Good) and anything else gives 0, leaving the
        /// outcome Bad. When all four limits are 0 the product needs no cutting and scores 1.
        /// Example with small 5..15 and big 16..40: 10 → 1, 30 → 0.5, 50 → 0.
        /// </summary>
        public static float TechnicalScore(
            DishComponentQualityRequirements qr,
            float quantity,
            out string TechnicalLog,
            out ProductScoreOutcomeType scoreOutcomeType)
        {
            scoreOutcomeType = ProductScoreOutcomeType.Bad;
            if (qr.SmallTechnicalLimit.Y == 0 && qr.SmallTechnicalLimit.X == 0 && qr.BigTechnicalLimit.Y == 0 && qr.BigTechnicalLimit.X == 0)
            {
                TechnicalLog = " " + Localization.Get($"product_{qr.productID}") + ":  Score: 1 - DontNeedCutting \n";
                scoreOutcomeType = ProductScoreOutcomeType.Perfect;
                return 1;
            }

            // The small range is tested first, so a quantity in both ranges scores 1.
            if (quantity >= qr.SmallTechnicalLimit.X && quantity <= qr.SmallTechnicalLimit.Y)
            {
                TechnicalLog = " " + Localization.Get($"product_{qr.productID}") + ":  Score: 1 - SmallTechnicalLimit \n";
                scoreOutcomeType = ProductScoreOutcomeType.Perfect;
                return 1;
            }

            if (quantity >= qr.BigTechnicalLimit.X && quantity <= qr.BigTechnicalLimit.Y)
            {
                TechnicalLog = " " + Localization.Get($"product_{qr.productID}") + ":  Score: 0.5 - BigTechnicalLimit \n";
                scoreOutcomeType = ProductScoreOutcomeType.Good;
                return 0.5f;
            }


            TechnicalLog = " " + Localization.Get($"product_{qr.productID}") + ": " + qr.productID + " Score: 0 - Out of technical range \n";
            return 0;
        }
        #endregion

        #region taste score and log
        /// <summary>
        /// Compares each taken flavour with the requirements' per-gram targets scaled by quantity.
        /// Each deviation becomes a subscore through the perfect, good and eatable bands. The
        /// subscores are averaged, and that sum is scaled by a multiplier chosen from the unwanted
        /// flavours' share of all flavour. The result is stored with weight 1, and callers apply
        /// their own weighting. Each flavour's value and outcome go into the returned object, and
        /// each imperfect or unwanted flavour goes into worstTastes.
        /// </summary>
        public static ProductDetailedTasteScore TasteGoodness(
            DishComponentQualityRequirements rqr,
            Dictionary<int, float> takenFlavours,
            float quantity,
            List<int> ignoredTastes,
            out List<ComponentDetailedScore.WorstTaste> worstTastes,
            out string TasteLog)
        {
            TasteLog = "";
            ProductDetailedTasteScore tasteScore = new ProductDetailedTasteScore ();
            worstTastes = new List<ComponentDetailedScore.WorstTaste> ();
            // Null inputs return an empty score with no log and no mistakes.
            if (rqr == null || takenFlavours == null)
            {
                return tasteScore;
            }

            if (rqr.tasteRequirements.Count == 0)
            {
                TasteLog += "Without taste requirements: Total product score: MAX \n";
                return tasteScore.Max ();
            }


            // Any configured toxic taste among the taken flavours fails the whole product at once,
            // and every required taste is marked Missing.
            for (int i = 0; i < Constants.Me.dishCompInfos.toxicTastesIds.Count; i++)
            {
                if (takenFlavours.ContainsKey (Constants.Me.dishCompInfos.toxicTastesIds[i]))
                {
                    tasteScore.Fail (rqr);
                    return tasteScore; //Poisonous
                }
            }

            // Required tastes the product never received are written into the caller's dictionary
            // with value 0, so the loop below iterates them as zero values and flavourSum is
            // unchanged.
            foreach (DishComponentTasteDescription comp in rqr.tasteRequirements)
            {
                if (!takenFlavours.ContainsKey (comp.productID))
                {
                    takenFlavours.Add (comp.productID, 0);
                }
            }

            TasteLog += "Product weight: " + quantity + " Taken flavours: \n\n";
            // mistakesScore sums the subscores of scored flavours and taken counts them.
            // flavourSum totals every taken value, ignored ones included, while
            // unwantedFlavourSum adds up only unwanted values.
            float mistakesScore = 0; //every taste mistake
            int taken = 0; //only taken flavours
            float flavourSum = takenFlavours.Values.Sum ();
            float unwantedFlavourSum = 0;
            foreach (KeyValuePair<int, float> taste in takenFlavours)
            {
                if (ignoredTastes != null && ignoredTastes.Contains (taste.Key))
                {
                    continue; //Ignored tastes are tastes not going to be taken into account when calculating score
                }

                float subtaste = 0;
                // An index of -1 means the flavour matched no requirement, so it goes to the
                // unwanted check in the else branch.
                int index = rqr.tasteRequirements.FindIndex (r => (r.productID == taste.Key) || (r.alternativesProductIDs.Contains (taste.Key)));
                if (index != -1)
                {
                    // A matched flavour with no product group is neither scored nor counted.
                    if (LanleTix.TemporalSingleton<ProductsManager>.Me.GetProductGroup (taste.Key) != null)
                    {
                        float value = taste.Value;
                        // Targets are per gram, so 0.1 per gram on 200 g expects 20.
                        float target = rqr.tasteRequirements[index].targetTasteValuePerGram * quantity;
                        TasteLog += "ID: " + taste.Key + " Value: " + value + " Target Value: " + target;

                        float diferenceBetweenTastes = value - target;
                        ComponentDetailedScore.TasteFaultReason tasteFault = ComponentDetailedScore.TasteFaultReason.None;

                        // The skill multiplier scales the deviation before the band checks, so a
                        // multiplier below 1 lets a larger real deviation fall into a better band.
                        var lighterJudge = SkillSystem.GetSkill<LighterTasteJudgment> ();
                        diferenceBetweenTastes *= lighterJudge.GetMultipler ();

                        // The stored value is the raw taken-to-target ratio (25 against 20 stores
                        // 1.25), unaffected by the skill multiplier.
                        float valuePercentageOfTarget = taste.Value / target;

                        ProductScoreOutcomeType tasteScoreOutcomeType = ProductScoreOutcomeType.Bad;
                        // An exact match scores 1. Otherwise the deviation is tested against the
                        // perfect, good and eatable bands for its direction, in that order. Beyond
                        // the eatable band the subscore stays 0 with a Completely fault and a Bad
                        // outcome.
                        if (diferenceBetweenTastes == 0)
                        {
                            subtaste = 1;
                            tasteFault = ComponentDetailedScore.TasteFaultReason.Perfect;
                            tasteScoreOutcomeType = ProductScoreOutcomeType.Perfect;
                        }
                        else if (diferenceBetweenTastes > 0) //Too much taste than expected
                        {
                            tasteFault = ComponentDetailedScore.TasteFaultReason.CompletelyTooMuch;
                            if (diferenceBetweenTastes <= rqr.tasteRequirements[index].TargetTastePerfectRangeOverPerGram * quantity)
                            {
                                tasteFault = ComponentDetailedScore.TasteFaultReason.LittleTooMuch;
                                // The perfect band maps 0..limit onto 1 down to
                                // perfectRangeMultiplier, and each later band continues from the
                                // previous band's multiplier down to its own.
                                subtaste += GetTasteValueInRange (diferenceBetweenTastes, rqr.tasteRequirements[index].TargetTastePerfectRangeOverPerGram * quantity, Constants.Me.dishCompInfos.perfectRangeMultiplier, 1);
                                tasteScoreOutcomeType = ProductScoreOutcomeType.Perfect;
                            }
                            else if (diferenceBetweenTastes <= rqr.tasteRequirements[index].TargetTasteGoodRangeOverPerGram * quantity)
                            {
                                tasteFault = ComponentDetailedScore.TasteFaultReason.AverageTooMuch;
                                subtaste += GetTasteValueInRange (diferenceBetweenTastes, rqr.tasteRequirements[index].TargetTasteGoodRangeOverPerGram * quantity, Constants.Me.dishCompInfos.goodRangeMultiplier, Constants.Me.dishCompInfos.perfectRangeMultiplier);
                                tasteScoreOutcomeType = ProductScoreOutcomeType.Good;
                            }
                            else
                            if (diferenceBetweenTastes <= rqr.tasteRequirements[index].TargetTasteEatableRangeOverPerGram * quantity)
                            {
                                tasteFault = ComponentDetailedScore.TasteFaultReason.HighlyTooMuch;
                                subtaste += GetTasteValueInRange (diferenceBetweenTastes, rqr.tasteRequirements[index].TargetTasteEatableRangeOverPerGram * quantity, Constants.Me.dishCompInfos.eatableRangeMultiplier, Constants.Me.dishCompInfos.goodRangeMultiplier);
                                tasteScoreOutcomeType = ProductScoreOutcomeType.Good;
                            }
                        }
                        else
                        {
                            // A shortfall is measured as the absolute difference and checked
                            // against the Under limits.
                            diferenceBetweenTastes = Mathf.Abs (diferenceBetweenTastes);
                            tasteFault = ComponentDetailedScore.TasteFaultReason.CompletelyTooLow;
                            if (diferenceBetweenTastes <= rqr.tasteRequirements[index].TargetTastePerfectRangeUnderPerGram * quantity)
                            {
                                tasteFault = ComponentDetailedScore.TasteFaultReason.LittleTooLow;
                                subtaste += GetTasteValueInRange (diferenceBetweenTastes, rqr.tasteRequirements[index].TargetTastePerfectRangeUnderPerGram * quantity, Constants.Me.dishCompInfos.perfectRangeMultiplier, 1);
                                tasteScoreOutcomeType = ProductScoreOutcomeType.Perfect;
                            }
                            else if (diferenceBetweenTastes <= rqr.tasteRequirements[index].TargetTasteGoodRangeUnderPerGram * quantity)
                            {
                                tasteFault = ComponentDetailedScore.TasteFaultReason.AverageTooLow;
                                subtaste += GetTasteValueInRange (diferenceBetweenTastes, rqr.tasteRequirements[index].TargetTasteGoodRangeUnderPerGram * quantity, Constants.Me.dishCompInfos.goodRangeMultiplier, Constants.Me.dishCompInfos.perfectRangeMultiplier);
                                tasteScoreOutcomeType = ProductScoreOutcomeType.Good;
                            }
                            else if (diferenceBetweenTastes <= rqr.tasteRequirements[index].TargetTasteEatableRangeUnderPerGram * quantity)
                            {
                                tasteFault = ComponentDetailedScore.TasteFaultReason.HiglyTooLow;
                                subtaste += GetTasteValueInRange (diferenceBetweenTastes, rqr.tasteRequirements[index].TargetTasteEatableRangeUnderPerGram * quantity, Constants.Me.dishCompInfos.eatableRangeMultiplier, Constants.Me.dishCompInfos.goodRangeMultiplier);
                                tasteScoreOutcomeType = ProductScoreOutcomeType.Good;
                            }
                        }

                        tasteScore.AddTasteTakenScore (taste.Key, valuePercentageOfTarget, tasteScoreOutcomeType);

                        TasteLog += " Score: " + subtaste + " \n\n";
                        // Any subscore short of exactly 1 is reported as a mistake, including ones
                        // in the perfect band.
                        if (subtaste != 1)
                        {
                            ComponentDetailedScore.WorstTaste worstTaste = new ComponentDetailedScore.WorstTaste
                            {
                                Id = taste.Key,
                                Reason = tasteFault,
                                Score = subtaste,
                                ScoreWeight = 1
                            };
                            worstTastes.Add (worstTaste);
                        }

                        mistakesScore += subtaste;
                        taken++;
                    }
                }
                else
                {
                    var tasteProductGroup = LanleTix.TemporalSingleton<ProductsManager>.Me.GetProductGroup (taste.Key);
                    // A flavour with no matching requirement counts as unwanted only when its
                    // value is positive, it has a product group, and that group's id is in neither
                    // possibleWantedTastes nor alternativeProductsID.
                    if (taste.Value > 0 && tasteProductGroup != null && !rqr.possibleWantedTastes.Contains (tasteProductGroup.id) && !rqr.alternativeProductsID.Contains (tasteProductGroup.id))
                    {
                        // Stored with value -1 and reported with score -0.01. Unwanted flavours
                        // add nothing to taken or mistakesScore; they act only through the ratio
                        // multiplier below.
                        tasteScore.AddTasteTakenScore (taste.Key, -1f, ProductScoreOutcomeType.Unwanted);
                        ComponentDetailedScore.WorstTaste worstTaste = new ComponentDetailedScore.WorstTaste
                        {
                            Id = taste.Key,
                            Reason = ComponentDetailedScore.TasteFaultReason.Unwanted,
                            Score = - 0.01f,
                            ScoreWeight = 1
                        };
                        worstTastes.Add (worstTaste);

                        unwantedFlavourSum += taste.Value;
                        // The logged ratio is a running one, built from the unwanted values seen
                        // so far.
                        TasteLog += "\nUnwanted tastes found in component.\nUsing ratio: " + (unwantedFlavourSum / flavourSum);
                        TasteLog += ("\nid: " + taste.Key + " value: " + taste.Value);
                        TasteLog += "\n";
                    }
                }
            }

            foreach (DishComponentTasteDescription comp in rqr.tasteRequirements)
            {
                if (!takenFlavours.ContainsKey (comp.productID))
                {
                    tasteScore.AddTasteTakenScore (comp.productID, 0, ProductScoreOutcomeType.Missing);
                    taken++; // If it misses, then added to counter
                }
            }

            // The unwanted share picks one multiplier for the summed subscores. For example, 1
            // unwanted out of 10 total gives 0.1, which is compared first with the insignificant
            // ratio and then with the noticeable one. At or above the noticeable ratio the
            // unacceptable multiplier applies.
            if (unwantedFlavourSum > 0)
            {
                float unwantedRatio = unwantedFlavourSum / flavourSum;
                if (unwantedRatio < Constants.Me.dishCompInfos.unwantedInsignificantRatio)
                {
                    TasteLog += Constants.Me.dishCompInfos.unwantedInsignificantRatio.ToString ();
                    mistakesScore *= Constants.Me.dishCompInfos.unwantedInsignificantMultiplier;
                }
                else if (unwantedRatio < Constants.Me.dishCompInfos.unwantedNoticableRatio)
                {
                    TasteLog += Constants.Me.dishCompInfos.unwantedNoticableRatio.ToString ();
                    mistakesScore *= Constants.Me.dishCompInfos.unwantedNoticableMultiplier;
                }
                else
                {
                    TasteLog += Constants.Me.dishCompInfos.unwantedUnacceptableRatio.ToString ();
                    mistakesScore *= Constants.Me.dishCompInfos.unwantedUnacceptableMultiplier;
                }

                TasteLog += "\n\n";
            }

            // The result is the average subscore: 1, 0.75 and 0 over three flavours give 1.75 / 3
            // ≈ 0.583. When nothing was counted the product fails instead, and every required
            // taste is marked Missing.
            if (taken != 0)
            {
                TasteLog += "Total Taste Product Score: " + mistakesScore / taken + " \n";

                tasteScore.SetScore (mistakesScore / taken, 1);
                return tasteScore;
            }
            else // If none of the ingredients taken had a valid taste
            {
                TasteLog += " Product flavor is empty, Total product score: " + 0 + " \n";
                tasteScore.Fail (rqr);
                return tasteScore;
            }
        }

        /// <summary>
        /// Maps a deviation inside a band linearly from RangeMaxValue at 0 down to RangeMinValue at
        /// the band limit, clamped to that span. Example: a deviation of 2 in a band of 4, with min
        /// 0.5 and max 1, gives 1 - 0.5 × 0.5 = 0.75.
        /// </summary>
        private static float GetTasteValueInRange(float tasteDifference, float RangeTasteMaxDiff, float RangeMinValue, float RangeMaxValue)
        {
            float scoreRation = tasteDifference / RangeTasteMaxDiff;
            float RangeDifference = RangeMaxValue - RangeMinValue;
            return Mathf.Clamp (RangeMaxValue - (scoreRation * RangeDifference), RangeMinValue, RangeMaxValue);
        }
        #endregion
    }
}
